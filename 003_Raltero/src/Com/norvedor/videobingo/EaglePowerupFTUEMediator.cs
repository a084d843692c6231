/*
 * Mediates the eagle power-up tutorial dialog. A single-daub boost purchase advances the view, and
 * the end of the boost animation prompts DialogManager to show the next dialog.
 */
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class EaglePowerupFTUEMediator : FTUEDialogMediator
    {
        private EaglePowerupFTUEView _view;

        [Inject]
        public EaglePowerupFTUEView view
        {
            get => _view;
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject]
        public SingleDaubBoostCompleteSignal singleDaubBoostCompleteSignal { get; set; }
        
        [Inject]
        public SingleDaubBoostPurchasedSignal singleDaubBoostPurchasedSignal { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            // Both subscriptions happen on register.
            singleDaubBoostCompleteSignal.AddListener(OnSingleDaubBoostAnimComplete);
            singleDaubBoostPurchasedSignal.AddListener(OnSingleDaubBoostPurchaseComplete);
        }

        private void OnSingleDaubBoostPurchaseComplete()
        {
            view.OnPurchase();
        }
        
        /// <summary>
        /// Runs once: the listener removes itself before asking for the next dialog. ShowNext pops
        /// only when no dialog is current.
        /// </summary>
        private void OnSingleDaubBoostAnimComplete()
        {
            singleDaubBoostCompleteSignal.RemoveListener(OnSingleDaubBoostAnimComplete);
            dialogManager.ShowNext();
        }

        /// <summary>
        /// The purchase listener is dropped on unload, after the base handler has called the view's
        /// OnUnload.
        /// </summary>
        protected override void OnUnload()
        {
            base.OnUnload();
            singleDaubBoostPurchasedSignal.RemoveListener(OnSingleDaubBoostPurchaseComplete);
        }
    }
}
