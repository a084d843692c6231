/*
 * A single board tile holding its TileID, its BoardTileInfo and an item image. InitItem stores the
 * tile info and raises InitItemSignal, and ShowAwardAnim raises ShowTileAwardSignal.
 * DiceBoardTileMediator listens to both signals and calls back into this view's sprite, visibility
 * and animation helpers. The item image starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.diceBoard
{
    public class DiceBoardTileView : VBView
    {
        public int TileID;
        public BoardTileInfo ItemInfo { get; set; }
        public Image ItemImage;

        private RectTransform itemRect;

        public Signal InitItemSignal = new Signal();
        public Signal ShowTileAwardSignal = new Signal();

        public override bool InitView()
        {
            base.InitView();
            // ResetItem only touches ItemImage, so it can run before itemRect is cached.
            ResetItem();
            // SetItemSprite uses this cached RectTransform, so InitView must run first.
            itemRect = ItemImage.GetComponent<RectTransform>();
            return true;
        }
        public void InitItem(BoardTileInfo info)
        {
            ItemInfo = info;
            InitItemSignal.Dispatch();
        }

        public void SetItemSprite(Sprite img)
        {
            ItemImage.sprite = img;
            ItemImage.SetNativeSize();
            // The sprite is drawn at one third of its native size, for example 120x90 becomes
            // 40x30.
            itemRect.sizeDelta = new Vector2(itemRect.sizeDelta.x/3, itemRect.sizeDelta.y/3);
        }

        public void ShowItemImage(bool show)
        {
            ItemImage.enabled = show;
        }

        public void ShowItem(bool show)
        {
            // DEFAULT tiles never show the image, whatever show says.
            ItemImage.enabled = ItemInfo.GetType() == E_META_BOARD_TILE_TYPE.DEFAULT ? false : show;
        }

        public void ShowAwardAnim()
        {
            ShowTileAwardSignal.Dispatch();
        }

        public void ShowAwardText(GameObject prefabObj, string text, CoinAnimCallback callback = null)
        {
            // The floating text is spawned under this tile's transform and placed on the "UI"
            // sorting layer at order 4.
            var textObj = CoinAnimator.ShowTextFloatEffect(prefabObj, transform, text, 2.0f, callback);
            textObj.GetComponent<Canvas>().sortingLayerName = "UI";
            textObj.GetComponent<Canvas>().sortingOrder = 4;
        }

        public void ShowObjectFlyAnimation(GameObject obj, Transform toPosition, Sprite sprite, CoinAnimCallback callback = null, int itemcount = 1)
        {
            obj.GetComponent<Canvas>().sortingLayerName = "UI";
            obj.GetComponent<Canvas>().sortingOrder = 4;

            // The object flies from the item image to toPosition, and itemcount is passed through
            // to CoinAnimator.
            CoinAnimator.ObjectRunnerWithFlyAnim(obj, ItemImage.transform, toPosition, sprite, callback, 2.0f, 0.1f, itemcount);
        }

        public void ResetItem()
        {
            ShowItemImage(false);
        }

        public override void Cleanup()
        {
            try
            {
                // References and signals are dropped here, and base cleanup runs in finally even
                // if unloading assets throws.
                ItemImage = null;
                InitItemSignal = null;
                ShowTileAwardSignal = null;

                Resources.UnloadUnusedAssets();
            }
            catch (System.Exception ex)
            {
                VBLog.LogHandledException(new LogException("[DiceBoardTileView]: Cleanup: Error : ", ex));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
