/*
 * An orchestration task registered as HideLoadingScreen: Execute calls base.Execute, hides the
 * loading screen through the injected screen manager and completes in the same call, while Abort
 * completes without hiding anything.
 */
using Frame.Orchestration;
using Frame.Orchestration.Serializable;
using UnityEngine;

namespace Frame.ScreenManagement
{
    [Task("HideLoadingScreen", "Frame.ScreenManagement")]
    public class HideLoadingScreenTask : TimedAbstractTask, IAbortable
    {
        private readonly IScreenManager _screenManager;

        public HideLoadingScreenTask(IScreenManager screenManager)
        {
            _screenManager = screenManager;
        }

        public void Abort()
        {
            Complete();
        }
        
        public override void Execute()
        {
            base.Execute();
            _screenManager.HideLoadingScreen();
            Complete();
        }
    }
}
