/*
 * Displays one collectible bucket on the dice board: an item sprite, a count/required label and a
 * checkmark that appears once the bucket is full. The bucket starts hidden after InitView.
 * InitItemData sets the tile type and clears the full state, and SetItemCollectionInfo updates the
 * label and can mark the bucket full.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using com.norvedor.CommonRewards;
using com.norvedor.CommonRewards.VO;
using com.norvedor.CommonRewards.View;
using com.norvedor.videobingo.loading;
using com.norvedor.videobingo.view;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.diceBoard
{
    public class DiceBoardBucketItemView : VBSceneView
    {
        public Image ItemImage;

        public Text ItemCollectedText;

        public Image CheckmarkImage;

        public E_META_BOARD_TILE_TYPE TileType { get; set; }

        public bool IsBucketFull { get; set; }

        public override bool InitView()
        {
            base.InitView();

            ShowBucket(false);

            return true;
        }

        public void InitItemData(E_META_BOARD_TILE_TYPE type)
        {
            TileType = type;

            IsBucketFull = false;

            CheckmarkImage.gameObject.SetActive(false);
        }

        internal void ShowBucket(bool show)
        {
            gameObject.SetActive(show);
        }

        public void SetItemSprite(Sprite img)
        {
            ItemImage.sprite = img;
        }

        public void SetItemCollectionInfo(int count, int required)
        {
            // Without a label nothing is updated, including the full flag and the checkmark.
            if(ItemCollectedText != null)
            {
                // Count is clamped to required for display: count 7 with required 5 shows "5/5",
                // sets IsBucketFull and shows the checkmark, while count 3 shows "3/5". A required
                // of 0 always counts as full and shows "0/0".
                if(count >= required)
                {
                    count = required;

                    IsBucketFull = true;

                    CheckmarkImage.gameObject.SetActive(true);
                }

                ItemCollectedText.text = count + "/" + required;
            }
        }

        public override void Cleanup()
        {
            try
            {
                ItemImage = null;

                Resources.UnloadUnusedAssets();
            }
            catch(Exception exp)
            {
                VBLog.LogHandledException(new LogException("[DiceBoardBucketItemView]: Cleanup: Error : ", exp));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
