/*
 * Orchestration task that sets the scene's LoadingScreenView progress back to zero and completes
 * immediately; it also completes when no view is found.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using Frame.Orchestration;
using Frame.Orchestration.Serializable;

namespace Raltero.Modules.LoadingScreen
{
    [Task("Reset Loading Screen Progress", "Modules.LoadingScreen")]
    public class ResetLoadingScreenProgressTask : TimedAbstractTask
    { 
        public override void Execute()
        {
            base.Execute();
            var loadingScreenView = Object.FindObjectOfType<LoadingScreenView>();
            if (loadingScreenView != null)
            {
                loadingScreenView.ResetProgress();
            }
            
            Complete();
        }
    }
}
