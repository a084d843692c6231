/*
 * Mediator for VBSceneView that waits for the view's init signal before doing anything. On that
 * signal it runs InitData, subscribes to the shared signals through OnInit, and then runs
 * InitView. The _isInitialized flag makes a second init throw, and OnRemove cleans up only after
 * an init has happened. Each signal handler forwards to the matching view method.
 */
using UnityEngine;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo {
    public abstract class VBSceneMediator : VBBaseMediator
    {
        #region Properties and Access Methods

        public VBSceneView view { get; set; }

        #endregion;

        #region Lifecycle
        //This is sealed because to handle this you need to
        //initialise through the view.
        public sealed override void OnRegister()
        {
            // Only the init signal is joined here; the shared signals are subscribed later, in
            // OnInitViewSignal.
            view.initViewSignal.AddListener(OnInitViewSignal);
        }

        public sealed override void OnRemove()
        {
            base.OnRemove();

            if (_isInitialized) 
            {
                Cleanup();
                _isInitialized = false;
            }
        }

        /// <summary>
        /// InitData runs before the signals are joined and InitView runs after, so InitView can
        /// count on both being done.
        /// </summary>
        private void OnInitViewSignal()
        {
            InitData();
            OnInit();
            InitView();
        }

        bool _isInitialized;

        protected virtual void InitData(){}

        protected virtual void InitView(){}

        /// <summary>
        /// Removes every listener on the view's init signal, not only this mediator's, before
        /// leaving the shared signals.
        /// </summary>
        public override void Cleanup()
        {
            view.initViewSignal.RemoveAllListeners();
            base.Cleanup();
        }

        public override void OnInit(){
            if(!_isInitialized)
            {
                base.OnInit();
                _isInitialized = true;
            }
            else
            {
                // The exception is logged through VBLog and then rethrown, so a second init stops
                // its caller.
                LogException error = new LogException ("VBSceneMediator]: " + this + " Mediator initialized more than once, View Init() called multiple times");
                VBLog.LogHandledException (error);
                throw error;
            }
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
            view.ResetView(vo);
        }

        protected override void OnResetViewPosition(ResetViewPositionVO vo)
        {
            base.OnResetViewPosition(vo);
            view.ResetViewPosition(vo);
        }

        protected override void OnToggleInteraction(InteractionVO vo)
        {
            base.OnToggleInteraction(vo);
            view.ToggleInteraction(vo);
        }
        #endregion
    }
}
