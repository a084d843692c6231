/*
 * Wires a DialogView's show, hide, load and unload signals to overridable handlers that call the
 * view's matching On methods.
 */
using Zenject;

namespace com.norvedor.videobingo
{
    public class DialogMediator : VBMediator
    {
        private DialogView _view;

        /// <summary>
        /// Not injected; the setter also fills base.view.
        /// </summary>
        public DialogView view
        {
            get => _view;
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        /// <summary>
        /// Must run after view is set; InitView is called before the listeners are added.
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();
            view.InitView();
            view.showSignal.AddListener(OnShow);
            view.hideSignal.AddListener(OnHide);
            view.loadSignal.AddListener(OnLoad);
            view.unloadSignal.AddListener(OnUnload);
        }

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
