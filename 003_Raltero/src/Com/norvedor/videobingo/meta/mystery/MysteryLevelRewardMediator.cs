/*
 * Mediates the level reward dialog. When the dialog is shown, the award is read from the dialog's
 * value object and written before the base show runs. The close button asks the dialog manager to
 * remove the current dialog, and after each hide MysteryLevelRewardPanelClosed is dispatched.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using Zenject;

namespace com.norvedor.videobingo.meta.mystery
{
    public class MysteryLevelRewardMediator : DialogSceneViewMediator
    {
        private MysteryLevelRewardView _view;

        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;
        [Inject]
        private DialogManager dialogManager;

        [Inject]
        public new MysteryLevelRewardView view
        {
            get
            {
                return _view;
            }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject]
        public MysteryLevelRewardPanelClosed rewardPanelClosed { get; set; }

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            view.BtnClose.onClick.AddListener(OnClose);
        }

        protected override void OnShow()
        {
            // The dialog must be opened with a MetaMysteryRewardVO; with any other value object
            // the as-cast yields null and reading its award throws.
            MetaMysteryRewardVO vo = view.vo as MetaMysteryRewardVO;
            OnShowRewardPanel(vo);
            base.OnShow();
        }

       private void OnShowRewardPanel(MetaMysteryRewardVO vo)
        {
            view.SetAwardText(vo.LevelAward);
        }

        void OnClose()
        {
            dialogManager.RemoveCurrent();
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Fires on every hide, whichever path closed the dialog, not only from the close
            // button.
            rewardPanelClosed.Dispatch();
        }

        #region Cleanup

        public override void Cleanup()
        {
            try
            {
                view.BtnClose.onClick.RemoveListener(OnClose);
            }
            catch (Exception e)
            {
				VBLog.LogHandledException(new LogException("[MysteryLevelRewardMediator]: " + "Cleanup" + ": " + "Error", e));
			}
            finally
            {
                base.Cleanup();
            }
        }
        #endregion
    }
}
