/*
 * Keeps a level display in step with one progression, the one named by the view's ProgressionId.
 * Init subscribes to the progressions model and service events. RegisterView draws the first
 * state. An update of the matching progression redraws it, and a level-up of it triggers the
 * view's level-up notice. A load of all progressions redraws the view with a reset. Dispose
 * removes the three handlers.
 */
using System.Globalization;
using Frame.Progressions;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Level
{
    public class LevelPresenter : Presenter<LevelView>
    {
        private IProgressionsModel _progressionsModel;
        private IProgressionsService _progressionsService;
        

        #region Initialization
        [Inject]
        private void Init(IProgressionsModel progressionsModel, IProgressionsService progressionsService)
        {
            _progressionsModel = progressionsModel;
            _progressionsModel.ProgressionUpdated += OnProgressionUpdated;
            _progressionsModel.ProgressionLevelUp += OnProgressionLevelUp;
            
            _progressionsService = progressionsService;
            _progressionsService.ProgressionsLoaded += OnProgressionsLoaded;
        }

        #endregion

        
        #region Event Handlers
        private void OnProgressionLevelUp(string progressionID, System.Collections.Generic.List<Frame.Rewards.RewardModel> rewards)
        {
            if (progressionID == view.ProgressionId)
                view.NotifyLevelUP();
        }

        private void OnProgressionsLoaded()
        {
            SetProgression(true);
        }
        
        private void OnProgressionUpdated(string progressionId)
        {
            if (progressionId == view.ProgressionId)
                SetProgression();
        }
        #endregion
        
        public override void RegisterView(LevelView view)
        {
            base.RegisterView(view);
            SetProgression();
        }

        /// <summary>
        /// Hides the view, then shows it again only when there is something to draw. That is either
        /// the progression's level and fill, or, when progressions are loaded but this one is
        /// absent, level 1 with an empty bar. If neither holds, the view stays hidden. A reset
        /// clears the view first, and only the full-load handler asks for one.
        /// </summary>
        private void SetProgression(bool reset = false)
        {
            view.SetViewActive(false);
            var progression = _progressionsModel.GetProgression(view.ProgressionId);
            if (progression != null)
            {
                if (reset)
                {
                    view.ResetView();
                }
                
                // Percentage is a string holding a 0–100 value, parsed with the invariant culture
                // so a dot decimal is read under any locale; for example "45.5" becomes a fill
                // fraction of 0.455.
                view.SetExperience(progression.Level, float.Parse(progression.Percentage, CultureInfo.InvariantCulture) / 100, progression.IsLast);
                view.SetViewActive(true);
                return;
            } 
            if (_progressionsModel.ProgressionsLoaded)
            {
                view.SetExperience(1, 0, false);
                view.SetViewActive(true);
            }
        }
        
        
        
        public override void Dispose()
        {
            base.Dispose();
            _progressionsModel.ProgressionUpdated -= OnProgressionUpdated;
            _progressionsModel.ProgressionLevelUp -= OnProgressionLevelUp;
            _progressionsService.ProgressionsLoaded -= OnProgressionsLoaded;
        }
    }
}
