/*
 * Drives one first-time tutorial popup. Its close button removes the popup, and on the wager
 * screen it may then chain the free-round tutorial. Unloading announces that the popup has closed.
 */
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta
{
    public class MetagameFTUEDialogSceneMediator : DialogSceneViewMediator
    {
        private MetagameFTUEDialogSceneView _view;

        [Inject]
        public OnMetaFTUEPopupClosed onFTUEPopupClosed
        {
            get; set;
        }
        [Inject]
        public FTUEDataModel ftueModel
        {
            get; set;
        }
        [Inject]
        public PlayerModel playerModel
        {
            get; set;
        }
        [Inject]
        public ShowFreeRoundFTUE showFreeRoundFTUE
        {
            get; set;
        }
        [Inject]
        private DialogManager dialogManager;

        [Inject]
        public new MetagameFTUEDialogSceneView view
        {
            get
            {
                return this._view;
            }
            set
            {
                this._view = value;
                base.view = this._view;
            }
        }
 
        public override void OnInit()
        {
            base.OnInit();
            // The view's dialogManager field is filled only here, and RemovePopup depends on it.
            view.dialogManager = dialogManager;
            // The close button is optional; without it, no click handling is wired.
            if (view.ButtonClose!=null)
            { 
                view.ButtonClose.onClick.AddListener(OnClick);
            }
        }

        protected override void OnUnload()
        {
            base.OnUnload();
            // Fires on every unload, whichever way the popup was closed.
            onFTUEPopupClosed.Dispatch();
        }

        void OnClick()
        {
            view.RemovePopup();
            // Only the wager screen's popup leads on to the free-round tutorial, and only when the
            // player has free rounds enabled.
            if (view.ScreenType == ENUM_META_FTUE_SCREEN.WAGER)
            {
                ShowFreeGamePopup();
            }
        }

        void ShowFreeGamePopup()
        {
            if(playerModel.IsFreeRoundEnabled)
                showFreeRoundFTUE.Dispatch();
        }
        public override void Cleanup()
        {
            try
            {
                if (view.ButtonClose != null)
                {
                    view.ButtonClose.onClick.RemoveListener(OnClick);
                }
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[MetagameFTUEDialogSceneMediator]: Cleanup: Error", e));
            }
            finally
            {
                // Runs in finally, so base cleanup happens even if removing the listener throws.
                base.Cleanup();
            }
        }


    }//CLASS
}
