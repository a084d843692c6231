/*
 * Minimal mediator for the payouts panel: it initializes its view after base setup and logs any
 * error from base cleanup instead of letting it propagate.
 */
using System;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class PayoutsPanelMediator : VBSceneMediator
    {
        private PayoutsPanelView _view;

        [Inject]
        new public PayoutsPanelView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        public override void OnInit()
        {
            base.OnInit();
            this.view.InitView();
        }

        public override void Cleanup()
        {
            try
            {
                base.Cleanup();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[[PayoutsPanelMediator]: Cleanup: Error", e));
            }
        }
    }
}
