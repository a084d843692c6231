/*
 * Condition that compares a fixed state name with the breadcrumb model's PreviousState. Its
 * attributes declare it with one string parameter.
 */
using System;
using Frame.Orchestration.Serializable;
using Frame.Orchestration.StateMachine;

namespace Frame.Orchestration
{
    [Condition(nameof(IsPreviousState), "Frame", false)]
    [Parameter("Previous state name", typeof(String), Index = 1)]
    public class IsPreviousState : ICondition
    {
        private readonly IStateMachineBreadcrumbModel _breadcrumbModel;
        
        private readonly String _previousStateName;

        public IsPreviousState(IStateMachineBreadcrumbModel breadcrumbModel, String previousStateName)
        {
            _breadcrumbModel = breadcrumbModel;
            _previousStateName = previousStateName;
        }

        public bool isMet()
        {
            // The model is read on every call, so the result follows the model as it changes.
            return _previousStateName == _breadcrumbModel.PreviousState;
        }
    }
}
