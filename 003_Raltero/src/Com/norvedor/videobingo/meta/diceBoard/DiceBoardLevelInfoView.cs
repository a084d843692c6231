/*
 * Shows the current dice board level's name, token award and one bucket widget per item type.
 * LoadLevelBuckets pairs each BucketState entry, in dictionary enumeration order, with the
 * bucketItemViews entry at the same position. It sets each widget's type and sprite, records the
 * pairing in ItemViews for lookup by tile type, then calls UpdateBucketState to write the
 * collected/required counts in that same order. BucketState, assetManager and diceBoardModel must
 * be assigned before LoadLevelBuckets runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.diceBoard
{
    public class DiceBoardLevelInfoView : VBSceneView
    {
        public Dictionary<E_META_BOARD_TILE_TYPE, ItemBucketState> BucketState { get; set; }
        public MetaDiceBoardAssets assetManager { get; set; }
        public MetaDiceBoardModel diceBoardModel { get; set; }

        public Text LevelNameText;
        public Text TokenAwardText;
        
        public List<DiceBoardBucketItemView> bucketItemViews;
        /// <summary>
        /// Null until LoadLevelBuckets builds it, so the indexer below can only be used after a
        /// level's buckets are loaded.
        /// </summary>
        public Dictionary<E_META_BOARD_TILE_TYPE, DiceBoardBucketItemView> ItemViews;

        public override bool InitView()
        {
            base.InitView();
            return true;
        }

        public DiceBoardBucketItemView this[E_META_BOARD_TILE_TYPE type]
        {
            get
            {
                // A type that LoadLevelBuckets did not add makes the dictionary indexer throw
                // KeyNotFoundException.
                return ItemViews[type];
            }
        }

        internal void ShowLevelInfo(bool show)
        {
            gameObject.SetActive(show);
        }

        public void SetLevelInfo(string levelName, int award)
        {
            if (LevelNameText != null)
            {
                LevelNameText.text = levelName;
            }

            if (TokenAwardText != null)
            {
                TokenAwardText.text = Utility.FormatNumber((ulong)award);
            }
        }

        public void LoadLevelBuckets()
        {
            // Shows the first BucketState.Count widgets, for example views 0 to 2 for three bucket
            // types, so the list must hold at least that many entries or indexing throws; widgets
            // past that count are left untouched.
            for (int i = 0; i < BucketState.Count; i++)
            {
                bucketItemViews[i].ShowBucket(true);
            }
            // Rebuilt on every load so that tile types from an earlier level do not stay mapped to
            // widgets.
            ItemViews = new Dictionary<E_META_BOARD_TILE_TYPE, DiceBoardBucketItemView>();
            int runner = 0;
            foreach (var item in BucketState)
            {
                bucketItemViews[runner].InitItemData(item.Key);
                // The enum name is turned into a sprite type by the model, then into a sprite by
                // the asset map, which throws if no sprite is mapped.
                bucketItemViews[runner].SetItemSprite(assetManager.References.GetItemSpriteByType(diceBoardModel.GetSpriteType(item.Key.ToString())));
                ItemViews.Add(item.Key, bucketItemViews[runner]);
                runner++;
            }
            UpdateBucketState();
        }

        public void UpdateBucketState()
        {
            int runner = 0;

            // Relies on BucketState enumerating in the same order as during LoadLevelBuckets, so
            // keys must not be added or removed between the two calls or counts land on the wrong
            // widget.
            foreach (var item in BucketState)
            {
                bucketItemViews[runner++].SetItemCollectionInfo(item.Value.itemsCollected, item.Value.itemsRequired);
            }
        }

        public void ShowAwardText(GameObject prefabObj, string text, Transform parent, CoinAnimCallback callback = null)
        {
            var textObj = CoinAnimator.ShowTextFloatEffect(prefabObj, parent, text, 2.0f, callback);
            textObj.GetComponent<Canvas>().sortingLayerName = "UI";
            textObj.GetComponent<Canvas>().sortingOrder = 4;
        }
        public void ResetData()
        {
            if (BucketState != null)
            {
                // Hides as many widgets as there are bucket states and does nothing when
                // BucketState was never assigned.
                for (int i = 0; i < BucketState.Count; i++)
                {
                    bucketItemViews[i].ShowBucket(false);
                }
            }
        }
        public override void Cleanup()
        {
            try
            {
                bucketItemViews = null;
                ItemViews = null;

                Resources.UnloadUnusedAssets();
            }
            catch (System.Exception ex)
            {
                VBLog.LogHandledException(new LogException("[DiceBoardLevelInfoView]: Cleanup: Error : ", ex));
            }
            finally
            {
                // Runs in finally, so base cleanup happens even if unloading assets throws.
                base.Cleanup();
            }
        }
    }
}
