/*
 * Mediator for VBView that subscribes to the shared view signals when it is registered and
 * forwards pause, resume and reset to the view.
 */
using UnityEngine;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo {
    public class VBMediator : VBBaseMediator 
    {
        #region Properties and Access Methods

        public VBView view { get; set; }

        #endregion;

        #region Lifecycle
        /// <summary>
        /// OnInit subscribes to the signals, so the handlers only fire after registration.
        /// </summary>
        public override void OnRegister ()
        {
            base.OnRegister ();
            OnInit();
        }

        protected override void OnPauseView()
        {
            base.OnPauseView();
            view.PauseView();
        }
        protected override void OnResumeView()
        {
            base.OnResumeView();
            view.ResumeView();
        }

        protected override void OnResetView(ResetViewVO vo)
        { 
            base.OnResetView(vo);
            view.ResetView();
        }

        /// <summary>
        /// This override is sealed, so every removal runs Cleanup and drops the signal
        /// subscriptions.
        /// </summary>
        public sealed override void OnRemove () {
            base.OnRemove ();
            Cleanup();
        }
        #endregion 
    }
}
