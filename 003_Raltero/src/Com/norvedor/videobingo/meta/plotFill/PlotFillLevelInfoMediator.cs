/*
 * Mediates the plot-fill level-info panel. It listens to signals, reads MetaPlotFillModel and
 * pushes bucket state and award text into PlotFillLevelInfoView. On a new level it copies the
 * model's bucket state into the view and builds the buckets. Each per-item bucket update advances
 * plotCollectedCount and may play a full-basket sound or float a coin award. When the count
 * reaches the model's currentPlotCount, it dispatches onTapCompleteSignal after half a second.
 * OnInit must run before these signals fire, and Cleanup removes the same listeners.
 */
using com.belvevio.spinSystems;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class PlotFillLevelInfoMediator : VBSceneMediator
    {
        private PlotFillLevelInfoView _view;

        [Inject]
        public new PlotFillLevelInfoView view
        {
            get { return _view; }
            set { _view = value; base.view = _view; }
        }

        [Inject]
        public MetaPlotFillModel plotFillModel { get; set; }

        [Inject]
        public PlayerModel playerModel { get; set; }

        [Inject]
        public MetaPlotFillAssets assetManager { get; set; }

        [Inject]
        public ProcessPlotFillSpinResult processResult { get; set; }

        [Inject]
        public OnLoadNewLevelSignal onLoadNewLevelSignal { get; set; }

        [Inject]
        public OnUpdateLevelSignal onUpdateLevelSignal { get; set; }

        [Inject]
        public UpdatePlotBucketInfoSignal updatePlotBucketInfoSignal { get; set; }

        [Inject]
        public OnTapCompleteSignal onTapCompleteSignal { get; set; }

        [Inject]
        public ResetPlotFillLevelSignal resetPlotFillLevelSignal { get; set; }

        [Inject]
        public OnTLCCompleteSignal onTLCCompleteSignal { get; set; }

        /// <summary>
        /// Counts the bucket updates handled for the current tap. In the award branch it is bumped
        /// only when the coin animation calls back, so the tap is not reported complete while a
        /// coin is still floating.
        /// </summary>
        public int plotCollectedCount = 0;
        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            // The view needs these references before LoadLevelBuckets, which uses them to pick
            // item sprites.
            this.view.assetManager = assetManager;
            this.view.plotFillModel = this.plotFillModel;
            // Kept hidden until a spin result for a new user, or a new level that is not the end
            // of the meta-game, shows it.
            this.view.ShowLevelInfo(false);
            this.processResult.AddListener(ProcessSpinResult);
            this.onLoadNewLevelSignal.AddListener(OnLoadNewLevel);
            this.onUpdateLevelSignal.AddListener(OnUpdateTapResult);
            this.updatePlotBucketInfoSignal.AddListener(UpdateLevelInfoForBucket);
            this.resetPlotFillLevelSignal.AddListener(OnResetLevel);
            this.onTLCCompleteSignal.AddListener(OnTLCComplete);
        }

        /// <summary>
        /// Process sping result when spin result is received from the server
        /// </summary>
        private void ProcessSpinResult()
        {
            // Returning users get the panel from OnLoadNewLevel instead.
            if (playerModel.IsUserNewToMetagame)
                view.ShowLevelInfo(true);
        }

        private void OnLoadNewLevel()
        {
            // BucketState must be set before LoadLevelInfo, because LoadLevelBuckets sizes and
            // keys its bucket views from it.
            this.view.BucketState = this.plotFillModel.currentLevelInfoState.GetBucketState();
            this.view.ShowLevelInfo(!this.plotFillModel.isMetaGameComplete);

            if (!this.plotFillModel.isMetaGameComplete)
            {
                this.LoadLevelInfo();
            }
        }
        public void OnUpdateTapResult()
        {
            this.view.BucketState = this.plotFillModel.currentLevelInfoState.GetBucketState();
        }

        void LoadLevelInfo()
        {
            this.view.LoadLevelBuckets();
            int levelId = this.plotFillModel.currentLevel;
            // The level name is passed empty; SetLevelInfo only writes the award.
            this.view.SetLevelInfo("", this.plotFillModel.GetAwardForLevel(levelId));
        }
        /// <summary>
        /// Each branch increments plotCollectedCount once, except the award branch, which defers
        /// the increment to OnCoinAnimComplete. The floating award shows only when the model has a
        /// BUCKET token award, this item fills its bucket, and it is not the last bucket to fill. A
        /// filling bucket on the last fill, or one without that award, just plays the sound.
        /// Example: 4 shown collected of 5 required makes CanShowBucketAward true.
        /// </summary>
        void UpdateLevelInfoForBucket(E_META_ITEM_TYPE type)
        {
            if (this.plotFillModel.HasTokenAwardOfType(E_META_TOKEN_AWARD_TYPE.BUCKET))
            {
                if (this.view.CanShowBucketAward(type) && !this.plotFillModel.IsLastBucketToFill())
                {
                    ShowBucketAward();
                }
                else if (this.view.CanShowBucketAward(type))
                {
                    CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("SFX_Basket_Full", false);
                    plotCollectedCount++;
                    CheckBucketUpdateComplete();
                }
                else
                {
                    plotCollectedCount++;
                    CheckBucketUpdateComplete();
                }
            }
            else if (this.view.CanShowBucketAward(type) && this.plotFillModel.IsLastBucketToFill())
            {
                CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("SFX_Basket_Full", false);
                plotCollectedCount++;
                CheckBucketUpdateComplete();
            }
            else
            {
                plotCollectedCount++;
                CheckBucketUpdateComplete();
            }

            // Runs after the checks, since CanShowBucketAward compares the view's current count
            // plus one; updating first would change the answer for this item.
            this.view.UpdateBucketStateForItem(type);
        }

        void ShowBucketAward()
        {
            var bucketCoinPrefab = this.assetManager.References.GetPrefabByName("PfBucketAward");
            // OnCoinAnimComplete is passed as the float effect's callback, and it supplies this
            // branch's counter increment.
            this.view.ShowAwardText(bucketCoinPrefab, string.Format("{0} for Basket full", this.plotFillModel.currentBucketFullReward), MetaPlotFillObjectRefs.Instance.GetBucketCoinSpwanMarker().transform, OnCoinAnimComplete);
            CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("SFX_Basket_Full", false);
        }

        public void OnCoinAnimComplete()
        {
            plotCollectedCount++;
            CheckBucketUpdateComplete();
        }

        /// <summary>
        /// Example: with currentPlotCount 3, the third handled update schedules the dispatch and
        /// resets the counter. The test is equality, so a count that has already passed the target
        /// does not dispatch.
        /// </summary>
        void CheckBucketUpdateComplete()
        {
            if (plotCollectedCount == plotFillModel.currentPlotCount)
            {
                LeanTween.delayedCall(0.5f, () =>
                {
                    onTapCompleteSignal.Dispatch();
                });

                // The reset happens now, not inside the delayed call, so updates arriving during
                // the 0.5 s delay start a new count.
                plotCollectedCount = 0;
            }
        }

        void OnResetLevel()
        {
            view.ResetData();
        }
        public void OnTLCComplete()
        {
            this.view.ShowLevelInfo(false);
        }

        /// <summary>
        /// Unregister all signals
        /// </summary>
        public override void Cleanup()
        {
            // Removal sits inside try so that base.Cleanup in finally still runs if any removal
            // throws.
            try
            {
                this.processResult.RemoveListener(ProcessSpinResult);
                this.onLoadNewLevelSignal.RemoveListener(OnLoadNewLevel);
                this.onUpdateLevelSignal.RemoveListener(OnUpdateTapResult);
                this.updatePlotBucketInfoSignal.RemoveListener(UpdateLevelInfoForBucket);
                this.resetPlotFillLevelSignal.RemoveListener(OnResetLevel);
                this.onTLCCompleteSignal.RemoveListener(OnTLCComplete);
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[PlotFillLevelInfoMediator]: Cleanup: Error : ", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
