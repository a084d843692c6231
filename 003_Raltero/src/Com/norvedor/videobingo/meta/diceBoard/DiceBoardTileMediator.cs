/*
 * Mediates one board tile. When the view raises InitItemSignal, it decides whether the tile shows
 * an item and sets its sprite. When the view raises ShowTileAwardSignal, it reads the current dice
 * result's award type. NONE dispatches onRollCompleteSignal at once; other types start a coroutine
 * that plays coin text, an item flying to its bucket, or an extra-item text. The completion
 * callbacks dispatch onRollCompleteSignal for the text effects and updateDiceLevelInfoSignal for
 * the item fly. The reset signal hides the tile's item image.
 */
using UnityEngine;
using System.Collections;
using Zenject;
using com.norvedor.videobingo.audio;


namespace com.norvedor.videobingo.meta.diceBoard
{
    public class DiceBoardTileMediator : VBMediator
    {
        private DiceBoardTileView _view;
        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.diceBoard.DiceBoardTileMediator";

        [Inject]
        public new DiceBoardTileView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }
        [Inject] public MetaDiceBoardAssets assetManager { get; set; }
        [Inject] public ResetDiceBoardSignal resetDiceBoardSignal { get; set; }
        [Inject] public UpdateDiceLevelInfoSignal updateDiceLevelInfoSignal { get; set; }
        [Inject] public MetaDiceBoardModel diceBoardModel { get; set; }
        [Inject] public OnRollCompleteSignal onRollCompleteSignal { get; set; }

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            view.InitItemSignal.AddListener(InitItem);
            resetDiceBoardSignal.AddListener(OnResetLevel);
            view.ShowTileAwardSignal.AddListener(ShowTileAward);
        }

        public void InitItem()
        {
            E_META_BOARD_TILE_TYPE type = view.ItemInfo.GetType();
            // DEFAULT tiles carry no item, so their image stays hidden and no sprite lookup
            // happens.
            view.ShowItem(type != E_META_BOARD_TILE_TYPE.DEFAULT);

            if (type != E_META_BOARD_TILE_TYPE.DEFAULT)
            {
                // The sprite depends on both tile type and award count, so the same item type can
                // look different for larger awards.
                E_META_BOARD_TILE_SPRITE_TYPE spriteType = diceBoardModel.GetSpriteType(view.ItemInfo.tileType, view.ItemInfo.awardCount);
                view.SetItemSprite(assetManager.References.GetItemSpriteByType(spriteType));
            }
        }

        public void ShowTileAward()
        {
            if (diceBoardModel.currentDiceResult.GetAwardType() == E_META_TILE_AWARD_TYPE.NONE)
            {
                onRollCompleteSignal.Dispatch();
            }
            else
            {
                CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, ShowAwardOnTile());
            }
        }

        IEnumerator ShowAwardOnTile()
        {
            // The award type is read again from the model when the coroutine starts.
            var rewardType = diceBoardModel.currentDiceResult.GetAwardType();
            switch (rewardType)
            {
                case E_META_TILE_AWARD_TYPE.NONE:
                    break;
                case E_META_TILE_AWARD_TYPE.DICE:
                    break;
                case E_META_TILE_AWARD_TYPE.TOKEN:
                    ShowTokenAward(view.ItemInfo.awardCount, OnCoinAnimComplete);
                    break;
                case E_META_TILE_AWARD_TYPE.ITEM:
                    // With an extra-item token plus a bucket or level-complete token, the item
                    // flies first and the extra text follows 0.5 s later without a callback. With
                    // only the extra-item token, just the text plays and its completion dispatches
                    // roll complete.
                    if (diceBoardModel.HasTokenAwardOfType(E_META_TOKEN_AWARD_TYPE.EXTRA_ITEM))
                    {
                        if (diceBoardModel.HasTokenAwardOfType(E_META_TOKEN_AWARD_TYPE.BUCKET) || diceBoardModel.HasTokenAwardOfType(E_META_TOKEN_AWARD_TYPE.LEVEL_COMPLETE))
                        {
                            ShowItemAward();
                            yield return new WaitForSeconds(0.5f);
                            ShowExtraItemReward();
                        }
                        else
                        {
                            ShowExtraItemReward(OnCoinAnimComplete);
                        }
                    }
                    else
                    {
                        // A plain item award ends in OnObjectFlyAnimComplete, which dispatches
                        // updateDiceLevelInfoSignal rather than roll complete.
                        ShowItemAward();
                    }
                    break;
                default:
                    break;
            }

            yield return null;
        }

        private void ShowItemAward()
        {
            // The prefab name must be present in the asset references' Prefabs list, or
            // GetPrefabByName logs and throws.
            GameObject prefabObj = assetManager.References.GetPrefabByName("PfItemAward");
            var spriteType = diceBoardModel.GetSpriteType(view.ItemInfo.tileType);

            // The flight target is the bucket widget for the tile's item type, which needs
            // DiceBoardObjectRefs.Instance and a loaded bucket of that type.
            view.ShowObjectFlyAnimation(prefabObj,
                DiceBoardObjectRefs.Instance.GetBucketObjectForType(view.ItemInfo.GetType()).transform,
                assetManager.References.GetItemSpriteByType(spriteType),
                OnObjectFlyAnimComplete,
                view.ItemInfo.awardCount);

            // An award count of 1 plays the single-item sound; any other count plays the
            // multiple-item sound.
            if (view.ItemInfo.awardCount == 1)
            {
                CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("SFX_Single_Candy_Found", false);
            }
            else
            {
                CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("SFX_Multiple_Candy_Found", false);
            }
        }

        private void ShowExtraItemReward(CoinAnimCallback callback = null)
        {
            // Checked again here, so the method only shows the text when an extra-item token award
            // exists.
            if (diceBoardModel.HasTokenAwardOfType(E_META_TOKEN_AWARD_TYPE.EXTRA_ITEM))
            {
                GameObject prefabObj = assetManager.References.GetPrefabByName("PfExtraAward");
                // Shows the extra-item token award followed by " for Extra Candy", for example "50
                // for Extra Candy" for an award of 50.
                view.ShowAwardText(prefabObj, string.Format("{0} for Extra Candy", diceBoardModel.GetTokenAwardByType(E_META_TOKEN_AWARD_TYPE.EXTRA_ITEM)), callback);
                CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("SFX_Extra_Item", false);
            }
        }

        private void ShowTokenAward(int count, CoinAnimCallback callback = null)
        {
            GameObject prefabObj = assetManager.References.GetPrefabByName("PfCoinAward");
            // The floating text is the count with a plus sign, for example "+25".
            view.ShowAwardText(prefabObj, "+" + count, callback);
            CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("SFX_Coins_Found", false);
        }

        public void OnObjectFlyAnimComplete()
        {
            updateDiceLevelInfoSignal.Dispatch();
        }

        public void OnCoinAnimComplete()
        {
            onRollCompleteSignal.Dispatch();
        }

        private void OnResetLevel()
        {
            view.ResetItem();
        }

        public override void Cleanup()
        {
            try
            {
                // Removes this tile's coroutine group before detaching the three listeners added
                // in OnInit.
                CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
                view.ShowTileAwardSignal.RemoveListener(ShowTileAward);
                view.InitItemSignal.RemoveListener(InitItem);
                resetDiceBoardSignal.RemoveListener(OnResetLevel);
            }
            catch (System.Exception ex)
            {
                VBLog.LogHandledException(new LogException(" [DiceBoardTileMediator]: Cleanup: Error : ", ex));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
