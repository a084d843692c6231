/*
 * Condition that compares a fixed state name with the breadcrumb model's LastState each time it is
 * checked. Its attributes declare it with one string parameter.
 */
using System;
using Frame.Orchestration.Serializable;
using Frame.Orchestration.StateMachine;

namespace Frame.Orchestration
{
    [Condition(nameof(IsComingFromState), "Frame", false)]
    [Parameter("Coming from state", typeof(String), Index = 1)]
    public class IsComingFromState : ICondition
    {
        private readonly IStateMachineBreadcrumbModel _breadcrumbModel;
        private readonly String _lastStateName;

        public IsComingFromState(IStateMachineBreadcrumbModel breadcrumbModel, String lastStateName)
        {
            _breadcrumbModel = breadcrumbModel;
            _lastStateName = lastStateName;
        }

        public bool isMet()
        {
            // String == is ordinal and case-sensitive, and two nulls compare equal.
            return _lastStateName == _breadcrumbModel.LastState;
        }
    }
}
