/*
 * Displays plot-fill level info: a token award text and a row of bucket item views, one per item
 * type in BucketState. The mediator sets BucketState, assetManager and plotFillModel before
 * calling LoadLevelBuckets. That method shows the first BucketState.Count bucket views, pairs them
 * with item types in dictionary enumeration order, sets sprites and counts, and fills ItemViews.
 * Later per-item updates look views up by type through ItemViews and BucketState.
 */
using com.belvevio.spinSystems;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class PlotFillLevelInfoView : VBSceneView
    {
        /// <summary>
        /// Text of award info
        /// </summary>
        public Text TokenAwardText = null;
        /// <summary>
        /// Must hold at least BucketState.Count entries, since the loops index it by position.
        /// </summary>
        public List<PlotFillBucketItemView> bucketItemViews;
        /// <summary>
        /// Rebuilt on each LoadLevelBuckets, and null before that and after Cleanup, so the indexer
        /// and per-type methods need a loaded level.
        /// </summary>
        public Dictionary<E_META_ITEM_TYPE, PlotFillBucketItemView> ItemViews;
        public Dictionary<E_META_ITEM_TYPE, ItemBucketState> BucketState { get; set; }

        public MetaPlotFillAssets assetManager { get; set; }
        public MetaPlotFillModel plotFillModel { get; set; }
        /// <summary>
        /// Inits the view.
        /// Used when the view is instantiated
        /// </summary>
        public override bool InitView()
        {
            base.InitView();
            return true;
        }

        public PlotFillBucketItemView this[E_META_ITEM_TYPE type]
        {
            get
            {
                // Throws KeyNotFoundException for a type that was not in BucketState at load time.
                return ItemViews[type];
            }
        }

        /// <summary>
        /// Show/hide level info
        /// </summary>
        internal void ShowLevelInfo(bool show)
        {
            this.gameObject.SetActive(show);
        }

        public void SetLevelInfo(string levelName, int award)
        {
            if (TokenAwardText != null)
            {
                // The award is cast to ulong for Utility.FormatNumber, so it is expected to be
                // non-negative.
                TokenAwardText.text = Utility.FormatNumber((ulong)award);
            }
        }

        public void LoadLevelBuckets()
        {
            for (int i = 0; i < BucketState.Count; i++)
            {
                this.bucketItemViews[i].ShowBucket(true);
            }
            ItemViews = new Dictionary<E_META_ITEM_TYPE, PlotFillBucketItemView>();

            int j = 0;
            // Enumerates BucketState in the same order as UpdateAllBucketState, so index j here
            // and i there reach the same bucket view for each type.
            foreach (var itemInfo in this.BucketState)
            {
                this.bucketItemViews[j].InitItemData(itemInfo.Key);
                this.bucketItemViews[j].SetItemSprite(this.assetManager.References.GetItemSpriteByType(this.plotFillModel.GetSpriteType(itemInfo.Key.ToString()), false));
                ItemViews.Add(itemInfo.Key, this.bucketItemViews[j]);
                j++;
            }
            UpdateAllBucketState();
        }

        public void UpdateAllBucketState()
        {
            int i = 0;
            foreach (var itemInfo in this.BucketState)
            {
                this.bucketItemViews[i++].SetItemCollectionInfo(itemInfo.Value.itemsCollected, itemInfo.Value.itemsRequired);
            }
        }

        public void UpdateBucketStateForItem(E_META_ITEM_TYPE type)
        {
            // Adds one to the count the view already shows rather than rereading BucketState, so
            // each call stands for exactly one collected item.
            ItemViews[type].SetItemCollectionInfo(ItemViews[type].cropCollected + 1, BucketState[type].itemsRequired);
        }

        public bool CanShowBucketAward(E_META_ITEM_TYPE type)
        {
            // True only when the next item exactly fills the bucket: 4 shown with 5 required gives
            // true, while 3 or 5 shown gives false.
            if (ItemViews[type].cropCollected + 1 == BucketState[type].itemsRequired)
                return true;
            else
                return false;
        }

        public void ShowAwardText(GameObject prefabObj, string text, Transform parent, CoinAnimCallback callback = null)
        {
            var floatTextObj = CoinAnimator.ShowTextFloatEffect(prefabObj, parent, text, 2, callback);
            // Puts the floating text's Canvas on the UI sorting layer at order 5.
            floatTextObj.GetComponent<Canvas>().sortingLayerName = "UI";
            floatTextObj.GetComponent<Canvas>().sortingOrder = 5;
        }

        public void ResetData()
        {
            // BucketState is null before the first level load, so a reset then hides nothing.
            if (BucketState != null)
            {
                for (int i = 0; i < BucketState.Count; i++)
                {
                    this.bucketItemViews[i].ShowBucket(false);
                }
            }
        }

        /// <summary>
        /// Destroys the view
        /// </summary>
        public override void Cleanup()
        {
            try
            {
                // Only the references are dropped here; the bucket objects are not destroyed.
                bucketItemViews = null;
                ItemViews = null;
                Resources.UnloadUnusedAssets();
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[PlotFillLevelInfoView]: Cleanup: Error : ", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
