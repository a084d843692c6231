/*
 * Drives the puzzle reward dialog. When the dialog is shown, the panel's coins text is set from
 * the attached PuzzleCompletePanelVO's message. The close button removes the current dialog
 * through the dialog manager, and hiding dispatches PuzzleRewardPanelClosed.
 */
using System;
using TMPro;
using UnityEngine;
using Zenject;
namespace com.norvedor.videobingo.meta.collection1
{
    public class PanelPuzzleRewardMediator : DialogSceneViewMediator
    {
        private PanelPuzzleRewardView _view;
        [Inject] public new PanelPuzzleRewardView view { get { return _view; } set { _view = value; base.view = _view; } }
        [Inject] public MetagameCollectionAssets assetManager { get; set; }
        [Inject] public MetagameCollection1Model metaModel { get; set; }
        [Inject] public ConfigModel configModel { get; set; }
        [Inject] public PlayerModel playerModel { get; set; }
        [Inject] public PuzzleRewardPanelClosed puzzRewardClosed { get; set; }
        [Inject] private CommonGameObjectRefs commonGameObjectRefs;
        [Inject] private DialogManager dialogManager;

        [Inject]
        VBAudioController vbAudioController;

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            // Must be set before any show, since the view's ShowQuick plays a sound through it.
            view.vbAudioController = vbAudioController;
            view.BtnClose.onClick.AddListener(OnClose);
            view.HideQuick();
        }

        protected override void OnShow()
        {
            // view.vo must be a PuzzleCompletePanelVO; otherwise the cast yields null and reading
            // message throws.
            var vo = view.vo as PuzzleCompletePanelVO;
            OnShowPuzzReward(vo);
            base.OnShow();
        }

        void OnShowPuzzReward(PuzzleCompletePanelVO vo)
        {
            view.SetCoins(vo.message);
        }

        private void OnClose()
        {
            dialogManager.RemoveCurrent();
        }

        private float GetCoinsDuration(long coins)
        {
            // Playback time grows with the number of digits: 4000 coins gives log10 3.6 minus 2 =
            // 1.6, times 0.5 = 0.8 s, while any amount up to 1000 is held at the 0.5 s minimum.
            double baseTime = Math.Log10(coins)-2;
            float playTime = 0.5f * Math.Max((float)baseTime,1f);
            return playTime;
        }

        protected override void OnHide()
        {
            base.OnHide();
            puzzRewardClosed.Dispatch();
        }

        public override void Cleanup()
        {
            try
            {
                view.BtnClose.onClick.RemoveListener(OnClose);
            }
            catch (System.Exception e)
            {

                VBLog.LogHandledException(new LogException("[PanelPuzzleRewardMediator]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
