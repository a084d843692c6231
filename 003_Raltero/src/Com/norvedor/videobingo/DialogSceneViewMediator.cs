/*
 * Connects a DialogSceneView's four lifecycle signals to overridable handlers that call the view's
 * matching On methods, and disconnects them on cleanup.
 */
using System;
using Zenject;

namespace com.norvedor.videobingo
{
    public class DialogSceneViewMediator : VBSceneMediator
    {
        private DialogSceneView _view;
        public DialogSceneView view
        {
            get => _view;
            set
            {
                _view = value;
                base.view = value;
            }
        }

        /// <summary>
        /// Calls InitView, which saves position and parent and deactivates the view, before
        /// subscribing.
        /// </summary>
        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            view.showSignal.AddListener(OnShow);
            view.hideSignal.AddListener(OnHide);
            view.loadSignal.AddListener(OnLoad);
            view.unloadSignal.AddListener(OnUnload);
        }

        /// <summary>
        /// Removes the same four listeners after base cleanup; any exception is logged, not
        /// rethrown.
        /// </summary>
        public override void Cleanup()
        {
            try
            {
                base.Cleanup();
                view.showSignal.RemoveListener(OnShow);
                view.hideSignal.RemoveListener(OnHide);
                view.loadSignal.RemoveListener(OnLoad);
                view.unloadSignal.RemoveListener(OnUnload);
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[DialogSceneViewMediator]: Cleanup: Error", e));
            }
        }

        /// <summary>
        /// Subclasses override these to add behaviour around the view call, as
        /// EaglePowerupFTUEMediator does for unload.
        /// </summary>
        protected virtual void OnHide()
        {
            view.OnHide();
        }

        protected virtual void OnShow()
        {
            view.OnShow();
        }

        protected virtual void OnLoad()
        {
            view.OnLoad();
        }

        protected virtual void OnUnload()
        {
            view.OnUnload();
        }
    }
}
