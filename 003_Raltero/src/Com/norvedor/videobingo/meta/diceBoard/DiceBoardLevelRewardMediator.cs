/*
 * Mediator for the level reward dialog. On init it initializes the view and hooks the close button
 * to DialogManager.RemoveCurrent. On show it reads the MetaDiceBoardRewardVO from the view and
 * writes its award. When the dialog hides it dispatches rewardPanelClosed to notify other
 * listeners.
 */
using Zenject;
using UnityEngine;
using UnityEngine.UI;
using com.norvedor.videobingo.audio;
using com.norvedor.videobingo.animpopups;

namespace com.norvedor.videobingo.meta.diceBoard
{
    public class DiceBoardLevelRewardMediator : DialogSceneViewMediator
    {
        private DiceBoardLevelRewardView _view;
        [Inject] private DialogManager dialogManager;
        [Inject]
        public new DiceBoardLevelRewardView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }
        [Inject] public DiceBoardLevelRewardClosed rewardPanelClosed { get; set; }

        public override void OnInit()
        {            
            base.OnInit();
            view.InitView();
            view.BtnClose.onClick.AddListener(OnClose);
        }

        protected override void OnShow()
        {
            // The as-cast yields null for any other payload type, and OnShowRewardPanel would then
            // throw when it reads LevelAward.
            MetaDiceBoardRewardVO vo = view.vo as MetaDiceBoardRewardVO;
            // The award text is written before base.OnShow, so it is in place when the view
            // activates.
            OnShowRewardPanel(vo);
            base.OnShow();
        }

        private void OnShowRewardPanel(MetaDiceBoardRewardVO vo)
        {
            view.SetAwardText(vo.LevelAward);
        }

        private void OnClose()
        {
            dialogManager.RemoveCurrent();
        }

        protected override void OnHide()
        {
            base.OnHide();
            rewardPanelClosed.Dispatch();
        }

        public override void Cleanup()
        {
            try
            {
                view.BtnClose.onClick.RemoveListener(OnClose);
            }
            catch (System.Exception ex)
            {
                VBLog.LogHandledException(new LogException("[DiceBoardLevelRewardMediator]: Cleanup: Error : ", ex));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
