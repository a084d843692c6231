/*
 * Orchestration task registered as ModalScreenLoad that asks the popup service to show a named
 * modal screen with its enqueue flag, parameters and spinner option, then completes at once
 * without waiting for the screen.
 */
using Frame.Orchestration;
using Frame.Orchestration.Serializable;
using UnityEngine;

namespace Frame.ScreenManagement
{
    /// <summary>
    /// Parameter indices 1 to 4 follow the constructor arguments after the injected popup service:
    /// screen name, enqueue, screen params and show spinner, with defaults true, null and false for
    /// the last three.
    /// </summary>
    [Task("ModalScreenLoad", "Frame.ScreenManagement")]
    [Parameter("Screen name", typeof(string), Index = 1)]
    [Parameter("Enqueue", typeof(bool), Index = 2)]
    [Parameter("Screen params", typeof(object), Index = 3)]
    [Parameter("Show Spinner", typeof(bool), Index = 4)]
    public class ModalScreenLoadTask : TimedAbstractTask
    {
        private string _screenName;
        private IPopupService _popupService;
        private bool _enqueue;
        private object _screenParams;
        private bool _showSpinner;
        
        public ModalScreenLoadTask(IPopupService popupService, string screenName, bool enqueue = true, object screenParams = null, bool showSpinner = false)
        {
            _popupService = popupService;
            _screenName = screenName;
            _enqueue = enqueue;
            _screenParams = screenParams;
            _showSpinner = showSpinner;
        }
        
        public override void Execute()
        {
			base.Execute();
            _popupService.ShowModalScreen(_screenName, _enqueue, _screenParams, showSpinner: _showSpinner);
			Complete();
        }
    }
}
