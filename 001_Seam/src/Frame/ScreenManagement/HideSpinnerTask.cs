/*
 * An orchestration task registered as HideSpinner that hides the spinner through the screen
 * manager and completes synchronously inside Execute; Abort marks the task complete without
 * touching the spinner.
 */
using Frame.Orchestration;
using Frame.Orchestration.Serializable;
using UnityEngine;

namespace Frame.ScreenManagement
{
    [Task("HideSpinner", "Frame.ScreenManagement")]
    public class HideSpinnerTask : TimedAbstractTask, IAbortable
    {
        private readonly IScreenManager _screenManager;

        public HideSpinnerTask(IScreenManager screenManager)
        {
            _screenManager = screenManager;
        }

        public override void Execute()
        {
            base.Execute();
            _screenManager.HideSpinner();
            Complete();
        }

        public void Abort()
        {
            Complete();
        }
    }
}
