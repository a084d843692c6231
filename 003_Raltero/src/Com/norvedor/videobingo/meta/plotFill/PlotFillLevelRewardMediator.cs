/*
 * Drives the plot-fill reward dialog. On show it reads the MetaPlotFillRewardVO from the view and
 * writes the award amount. The close button removes the current dialog through DialogManager. On
 * hide it dispatches PlotFillRewardPanelClosed so listeners learn the panel has closed.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using com.belvevio.spinSystems;
using Zenject;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class PlotFillLevelRewardMediator : DialogSceneViewMediator
    {
        private PlotFillLevelRewardView _view;

        [Inject]
        public new PlotFillLevelRewardView view
        {
            get { return _view; }
            set { _view = value; base.view = _view; }
        }

        [Inject]
        public PlotFillRewardPanelClosed rewardPanelClosed { get; set; }

        [Inject]
        private DialogManager dialogManager;

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();

            view.BtnClose.onClick.AddListener(OnClose);
        }

        protected override void OnShow ()
        {
            // The as cast yields null when vo is another type, and OnShowRewardPanel would then
            // throw reading LevelAward.
            var vo = view.vo as MetaPlotFillRewardVO;

            OnShowRewardPanel(vo);

            base.OnShow ();
        }

        void OnShowRewardPanel(MetaPlotFillRewardVO vo)
        {
            this.view.SetAwardText(vo.LevelAward);
        }

        void OnClose()
        {
            // Closing goes through DialogManager rather than hiding the view directly, so OnHide
            // and its signal follow from the manager's removal.
            this.dialogManager.RemoveCurrent();
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Dispatched on every hide, whether it comes from the close button or from anything
            // else that hides the dialog.
            this.rewardPanelClosed.Dispatch();
        }

        public override void Cleanup()
        {
            try
            {
                // Removal sits inside try so that base.Cleanup in finally still runs if BtnClose
                // is already gone.
                view.BtnClose.onClick.RemoveListener(OnClose);
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[PlotFillLevelRewardMediator]: Cleanup: Error : ", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
