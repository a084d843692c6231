/*
 * Shows a milestone-complete popup whenever ShowCompletionPopup fires. It turns the milestone id
 * into the popup the view holds for it and sends that popup through ShowDialogSignal.
 */
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta
{
    public class MilestoneCompletePopupMediator : VBSceneMediator
    {
        private MilestoneCompletePopup _view;

        [Inject]
        public ShowCompletionPopup showCompletionPopupSignal
        {
            get; set;
        }

        [Inject]
        public ShowDialogSignal showDialogSignal
        {
            get; set;
        }

        [Inject]
        public new MilestoneCompletePopup view
        {
            get {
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
            // Popups are initialized before the listener is added, so none is shown uninitialized.
            view.InitView();
            showCompletionPopupSignal.AddListener(ShowPopup);
        }

        public override void Cleanup()
        {
            showCompletionPopupSignal.RemoveListener(ShowPopup);
            base.Cleanup();
        }

        void ShowPopup(int milestoneId)
        {
            // Each show gets a fresh empty DialogVO, and an id of -1 shows the last popup.
            showDialogSignal.Dispatch(new DialogVO(), view.GetDialogById(milestoneId));
        }
    }

}
