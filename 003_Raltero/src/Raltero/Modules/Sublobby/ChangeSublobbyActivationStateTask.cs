/*
 * Orchestration task that pushes one activation state, fixed at construction, into the sublobby
 * activation service and completes in the same Execute call.
 */
using Frame.Logger;
using Frame.Orchestration;

namespace Raltero.Modules.Sublobby
{
    public class ChangeSublobbyActivationStateTask : TimedAbstractTask
    {
        private readonly ISublobbyActivationService _activationService;
        private readonly SublobbyActivationState _newActivationState;

        public ChangeSublobbyActivationStateTask(ISublobbyActivationService activationService, SublobbyActivationState newActivationState)
        {
            _activationService = activationService;
            _newActivationState = newActivationState;
        }

        public override void Execute()
        {
            base.Execute();

            RalteroLog.LeaveBreadcrumbTrail(_newActivationState.ToString());
            _activationService.UpdateSublobbyActivateState(_newActivationState);

            // Completes synchronously because the state update takes no callback, so the task
            // never waits.
            Complete();
        }
    }
}
