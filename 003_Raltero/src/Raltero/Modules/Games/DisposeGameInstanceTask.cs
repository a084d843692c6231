/*
 * Orchestrated task that destroys the registered game object through the activation service and
 * completes straight away, leaving a breadcrumb call with no argument. The activation state is not
 * changed here.
 */
using Frame.Logger;
using Frame.Orchestration;


namespace Raltero.Modules.Games
{
    public class DisposeGameInstanceTask : TimedAbstractTask
    {
        private readonly IGameActivationService _gameActivationService;

        public DisposeGameInstanceTask(IGameActivationService gameActivationService)
        {
            _gameActivationService = gameActivationService;
        }

        public override void Execute()
        {
            base.Execute();
            RalteroLog.LeaveBreadcrumbTrail();
            _gameActivationService.DisposeGameInstance();
            Complete();
        }
    }
}
