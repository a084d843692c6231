/*
 * Orchestration task that adds the normalized amount given as its one float parameter to the
 * progress of a LoadingScreenView found in the scene, then completes at once. With no view present
 * it only completes. The view clamps the sum, so 0.8 plus 0.3 shows a full bar.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Frame.Logger;
using Frame.Orchestration;
using Frame.Orchestration.Serializable;

namespace Raltero.Modules.LoadingScreen
{
    [Task("Increase Loading Screen Progress", "Modules.LoadingScreen")]
    [Parameter("normalizedIncrease", typeof(float), Index = 0)]
    public class IncreaseLoadingScreenProgressTask : TimedAbstractTask
    {

        #region Setup
        private readonly float _percentage;
        #endregion
        
        public IncreaseLoadingScreenProgressTask(float normalizedPercentage)
        {
            _percentage = normalizedPercentage;
        }

        public override void Execute()
        {
            base.Execute();
            var loadingScreenView = Object.FindObjectOfType<LoadingScreenView>();
            if (loadingScreenView != null)
            {
                loadingScreenView.IncreaseProgress(_percentage);
            }
            
            Complete();
        }
    }
}
