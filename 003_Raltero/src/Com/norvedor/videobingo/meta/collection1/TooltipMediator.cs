/*
 * Shows a tooltip with given text at a given world position and hides it 2 seconds later. A new
 * request while one is showing cancels the pending hide and restarts the timer.
 */
using System;
using Zenject;

namespace com.norvedor.videobingo.meta.collection1
{
    public class TooltipMediator : VBSceneMediator
    {
        static readonly float TOOLTIP_DURATION = 2f;
        TooltipView _view;
        /// <summary>
        /// This holds the LeanTween id of the pending hide call, or -1 when no hide is pending.
        /// </summary>
        int _animId;

        [Inject]
        public TooltipView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject]
        public ShowTooltip showTooltip { get; set; }

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            _animId = -1;
            view.HideQuick();
            showTooltip.AddListener(OnShowTooltip);
        }

        private void OnShowTooltip(string str, UnityEngine.Vector3 pos)
        {
            _view.transform.position = pos;
            view.SetText(str);
            view.ShowAnimate();
            // Cancelling the old delayed hide gives each new tooltip the full duration. For
            // example, shows at t=0 and t=1.5 make the tooltip hide at t=3.5.
            if (_animId > -1)
            {
                LeanTween.cancel(_animId);
            }
            _animId = LeanTween.delayedCall(TOOLTIP_DURATION, HideTooltip).id;
        }

        private void HideTooltip()
        {
            _animId = -1;
            view.HideQuick();
        }

        public override void Cleanup()
        {
            try
            {
                showTooltip.RemoveListener(OnShowTooltip);
                // With no finally block, base.Cleanup runs only if removing the listener does not
                // throw.
                base.Cleanup();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[TooltipMediator]: Cleanup: Error", e));
            }
        }
    }
}
