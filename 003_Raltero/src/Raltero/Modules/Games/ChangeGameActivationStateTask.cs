/*
 * Orchestrated task that moves the activation service into one fixed state. Execute starts base
 * timing, leaves a breadcrumb named after the state, applies the state and then completes. The
 * state is applied synchronously, so with GameActivationService any StateChanged handlers and
 * analytics run before Complete.
 */
using Frame.Logger;
using Frame.Orchestration;

namespace Raltero.Modules.Games
{
    public class ChangeGameActivationStateTask : TimedAbstractTask
    {
        private readonly IGameActivationService _activationService;
        private readonly GameActivationState _newActivationState;

        public ChangeGameActivationStateTask(IGameActivationService activationService, GameActivationState newActivationState)
        {
            _activationService = activationService;
            _newActivationState = newActivationState;
        }

        public override void Execute()
        {
            base.Execute();
            RalteroLog.LeaveBreadcrumbTrail(_newActivationState.ToString());
            _activationService.UpdateGameActivateState(_newActivationState);
            Complete();
        }
    }
}
