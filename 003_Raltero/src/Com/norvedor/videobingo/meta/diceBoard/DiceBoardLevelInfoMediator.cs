/*
 * Runs the level info panel. A load signal reads the bucket state and, unless the metagame is
 * complete, shows "Level N" with its award. An update signal refreshes the buckets; with a BUCKET
 * award it plays the coin award animation and dispatches onRollCompleteSignal only when that
 * finishes, otherwise it dispatches at once. Reset clears the view's data, and metagame completion
 * hides the panel.
 */
using System;
using Zenject;
using com.norvedor.framework;
using UnityEngine;

namespace com.norvedor.videobingo.meta.diceBoard {
    public class DiceBoardLevelInfoMediator : VBSceneMediator {

        private DiceBoardLevelInfoView _view;

        [Inject]
        public new DiceBoardLevelInfoView view {
            get {
                return _view;
            }
            set {
                _view = value;
                base.view = _view;
            }
        }

        [Inject]
        public MetaDiceBoardModel diceBoardModel { get; set; }

        [Inject]
        public MetaDiceBoardAssets assetManager { get; set; }

        [Inject]
        public OnLoadNewBoardSignal onLoadNewBoardSignal { get; set; }

        [Inject]
        public UpdateDiceLevelInfoSignal updateDiceLevelInfoSignal { get; set; }

        [Inject]
        public ResetDiceBoardSignal resetDiceBoardSignal { get; set; }

        [Inject]
        public OnRollCompleteSignal onRollCompleteSignal { get; set; }

        [Inject]
        public OnTLCCompleteSignal onTLCCompleteSignal { get; set; }

        public override void OnInit() {
            base.OnInit();
            view.InitView();
            // The view gets the model and asset manager before any listener is added, so later
            // calls can rely on them.
            view.assetManager = assetManager;
            view.diceBoardModel = diceBoardModel;
            // The panel starts hidden until a board loads.
            view.ShowLevelInfo(false);
            onLoadNewBoardSignal.AddListener(OnLoadNewBoard);
            updateDiceLevelInfoSignal.AddListener(UpdateLevelInfo);
            resetDiceBoardSignal.AddListener(OnResetLevel);
            onTLCCompleteSignal.AddListener(OnTLCComplete);
        }

        private void OnLoadNewBoard() {
            // The bucket state is set even when the metagame is complete, but levels and buckets
            // are only loaded otherwise.
            view.BucketState = diceBoardModel.currentLevelInfoState.GetBucketState();
            view.ShowLevelInfo(!diceBoardModel.isMetaGameComplete);
            if (!diceBoardModel.isMetaGameComplete) {
                LoadLevelInfo();
            }
        }

        private void LoadLevelInfo() {
            view.LoadLevelBuckets();
            int currentLevel = diceBoardModel.currentLevel;
            // Example: currentLevel 3 gives "Level 3".
            string text = string.Format("Level {0}", currentLevel);
            view.SetLevelInfo(text, diceBoardModel.GetAwardForLevel(currentLevel));
        }

        private void UpdateLevelInfo() {
            // The new bucket state is applied before the award check, so the view shows the filled
            // bucket when the award appears.
            view.BucketState = diceBoardModel.currentLevelInfoState.GetBucketState();
            view.UpdateBucketState();
            if (diceBoardModel.HasTokenAwardOfType(E_META_TOKEN_AWARD_TYPE.BUCKET)) {
                ShowBucketAward();
            }
            else {
                // The game mediator handles onRollCompleteSignal in OnRollDiceComplete, so the
                // roll only completes after the bucket award, if there is one, has finished.
                onRollCompleteSignal.Dispatch();
            }
        }

        private void ShowBucketAward() {
            GameObject prefab = assetManager.References.GetPrefabByName("PfBucketAward");
            // The callback is what finally dispatches onRollCompleteSignal on this path.
            view.ShowAwardText(prefab, string.Format("{0} for Bucket full", diceBoardModel.GetTokenAwardByType(E_META_TOKEN_AWARD_TYPE.BUCKET)), DiceBoardObjectRefs.Instance.GetBucketCoinSpwanMarker().transform,  new CoinAnimCallback(OnCoinAnimComplete));
            CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("SFX_A_Bucket_Full");
        }

        public void OnCoinAnimComplete() {
            onRollCompleteSignal.Dispatch();
        }

        private void OnResetLevel() {
            view.ResetData();
        }

        public void OnTLCComplete() {
            view.ShowLevelInfo(false);
        }

        public override void Cleanup() {
            // Removes all four listeners. Failures are logged, and base.Cleanup runs in finally
            // either way.
            try {
                onLoadNewBoardSignal.RemoveListener(OnLoadNewBoard);
                updateDiceLevelInfoSignal.RemoveListener(UpdateLevelInfo);
                resetDiceBoardSignal.RemoveListener(OnResetLevel);
                onTLCCompleteSignal.RemoveListener(OnTLCComplete);
            }
            catch (Exception e) {
                VBLog.LogHandledException(new LogException("[DiceBoardLevelInfoMediator]: Cleanup: Error : ", e));
            }
            finally {
                base.Cleanup();
            }
        }
    }
}
