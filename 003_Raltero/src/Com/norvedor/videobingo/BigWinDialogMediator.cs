/*
 * Drives the big-win dialog's share and close buttons. Both buttons end by removing the current
 * dialog from DialogManager, which lets the next queued dialog show. Share removes it only after
 * the container manager's share wait reports done.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo
{
    public class BigWinDialogMediator : DialogSceneViewMediator
    {
        private BigWinDialogView _view;

        /// <summary>
        /// Also assigns base.view, so the base mediator wires this same view's show, hide, load and
        /// unload signals.
        /// </summary>
        [Inject]
        public BigWinDialogView view
        {
            get => _view;
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject]
        private IContainerManager containerManager;

        [Inject]
        private DialogManager dialogManager;

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            view.BtnShare.onClick.AddListener(OnClickShare);
            view.BtnClose.onClick.AddListener(OnClickClose);
        }

        /// <summary>
        /// Open share dialog
        /// </summary>
        public void OnClickShare()
        {
            // Runs as a coroutine on this mediator; OnShareDone is the callback it is given for
            // when the share wait finishes.
            StartCoroutine(containerManager.WaitOnDialogue(WaitDialogueType.SHARE, OnShareDone));
        }

        private void OnShareDone()
        {
            dialogManager.RemoveCurrent();
        }

        private void OnClickClose()
        {
            // Close uses the same removal path as a finished share, without opening anything.
            OnShareDone();
        }
    }
}
