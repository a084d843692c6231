/*
 * Displays one bucket as an item image, a "count/required" text and a checkmark. InitView hides
 * the bucket. InitItemData sets the tile type and resets the full flag and checkmark.
 * SetItemCollectionInfo clamps the count, updates the text and reports the values through
 * UpdateBucketItemSignal, which the mediator forwards to the model. Cleanup drops the image
 * reference and requests an unload of unused assets.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Signal = com.norvedor.videobingo.zenject.Signal<com.norvedor.videobingo.meta.plotFill.BucketData>;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class PlotFillBucketItemView : VBSceneView
    {
        public Image ItemImage;
        public Text ItemCollectedText;
        public Image CheckmarkImage;
        public Signal UpdateBucketItemSignal = new Signal();
        public E_META_ITEM_TYPE TileType { get; set; }
        public bool IsBucketFull { get; set; }

        public int cropCollected { get; set; }

        public override bool InitView()
        {
            base.InitView();
            ShowBucket(false);
            return true;
        }

        public void InitItemData(E_META_ITEM_TYPE type)
        {
            TileType = type;
            IsBucketFull = false;
            CheckmarkImage.gameObject.SetActive(false);
        }

        internal void ShowBucket(bool show)
        {
            this.gameObject.SetActive(show);
        }

        public void SetItemSprite(Sprite img)
        {
            ItemImage.sprite = img;
        }

        /// <summary>
        /// Does nothing, not even dispatching the signal, when ItemCollectedText is null. With
        /// count 7 and required 5, count becomes 5, IsBucketFull turns true, the checkmark shows,
        /// the signal carries (5, 5) and the text reads "5/5". With 3 of 5, the text reads "3/5"
        /// and IsBucketFull is not reset here.
        /// </summary>
        public void SetItemCollectionInfo(int count, int required)
        {
            if (ItemCollectedText != null)
            {
                if (count >= required)
                {
                    count = required;
                    IsBucketFull = true;
                    CheckmarkImage.gameObject.SetActive(true);
                }

                cropCollected = count;
                UpdateBucketItemSignal.Dispatch(new BucketData(count, required));
                ItemCollectedText.text = count + "/" + required;
            }
        }

        public override void Cleanup()
        {
            try
            {
                ItemImage = null;
                // The image reference is cleared first so its sprite can be unloaded if nothing
                // else holds it.
                Resources.UnloadUnusedAssets();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[PlotFillBucketItemView]: Cleanup: Error : ", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
