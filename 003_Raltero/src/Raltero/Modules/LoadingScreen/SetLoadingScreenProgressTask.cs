/*
 * Orchestration task that sets the scene's LoadingScreenView bar to the given normalized value and
 * completes immediately, including when no view exists. The view clamps the value to 0–1, so 1.5
 * shows a full bar.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using Frame.Orchestration;
using Frame.Orchestration.Serializable;

namespace Raltero.Modules.LoadingScreen
{
    [Task("Set Loading Screen Progress", "Modules.LoadingScreen")]
    [Parameter("normalizedPercentaje", typeof(float), Index = 0)]
    public class SetLoadingScreenProgressTask : TimedAbstractTask
    {
        private readonly float _percentage;

       public SetLoadingScreenProgressTask(float normalizedPercentage)
       {
           _percentage = normalizedPercentage;
       }

        public override void Execute()
        {
            base.Execute();
            var loadingScreenView = Object.FindObjectOfType<LoadingScreenView>();
            if (loadingScreenView != null)
            {
                loadingScreenView.SetProgress(_percentage);
            }
            
            Complete();
        }
    }
}
