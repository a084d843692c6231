/*
 * View for one clickable hidden object in a room. Its ItemID comes from the scene, while InitItem
 * stores the item info and raises InitItemSignal so the mediator can finish setup. Status values
 * show, enable or hide the object. A click disables it and plays the found animation, and
 * ResetItem rewinds that animation and hides the object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.mystery
{
    public class MysteryRoomObjectView : VBView
    {
        #region INJECTION

        /// <summary>
        /// Set in the scene; the room view looks views up by this id and expects ids 1 to n within
        /// a room.
        /// </summary>
        public int ItemID;
        public Image ItemImage;
        public Button button;
        public Animator foundAnimation;

        public Signal InitItemSignal = new Signal();

        public MetaMysteryModel mysteryModel;

        public MysteryItemInfo ItemInfo { get; set; }

        #endregion

        #region Public Methods

        public override bool InitView()
        {
            base.InitView();
            ResetItem();
            return true;
        }

        #region Init
        public void InitItem(MysteryItemInfo info)
        {
            ItemInfo = info;
            InitItemSignal.Dispatch();
        }

        public void UpdateStatus(ENUM_NODE_PROGRESSION_STATUS status)
        {
            // LOCKED shows the object but keeps it unclickable, UNLOCKED makes it clickable,
            // COMPLETED hides it, and INPROGRESS changes nothing.
            switch (status)
            {
                case ENUM_NODE_PROGRESSION_STATUS.LOCKED:
                    ShowItem(true);
                    EnableItem(false);
                    break;

                case ENUM_NODE_PROGRESSION_STATUS.UNLOCKED:
                    ShowItem(true);
                    EnableItem(true);
                    break;

                case ENUM_NODE_PROGRESSION_STATUS.INPROGRESS:
                    break;

                case ENUM_NODE_PROGRESSION_STATUS.COMPLETED:
                    ShowItem(false);
                    break;
            }
        }

        public void SetItemSprite(Sprite img)
        {
            ItemImage.sprite = img;
        }

        public void ShowItem(bool show)
        {
            gameObject.SetActive(show);
        }

        public void EnableItem(bool isEnabled)
        {
            // Turning off raycastTarget as well stops the image from catching clicks while the
            // item is disabled.
            button.interactable = isEnabled;
            ItemImage.raycastTarget = isEnabled;
        }
        #endregion

        #region EVENTS
        public void OnItemClicked()
        {
            EnableItem(false);
            // Plays from the start of layer 0, so a repeated click restarts the animation rather
            // than resuming it.
            foundAnimation.Play("HiddenObjectFound", 0, 0f);
        }

        

        public void ShowAwardText(GameObject prefabObj, string text)
        {
            GameObject go = CoinAnimator.ShowTextFloatEffect(prefabObj, transform, text, 1f, null);
            // The float text's canvas is drawn on the "UI" sorting layer at order 4, so the prefab
            // must carry a Canvas component.
            go.GetComponent<Canvas>().sortingLayerName = "UI";
            go.GetComponent<Canvas>().sortingOrder = 4;
        }

        

        public void ResetItem()
        {
            // The reset state is played from time 0 before hiding, so the object next appears as
            // not yet found.
            foundAnimation.Play("HiddenObjectFoundReset", 0, 0f);
            ShowItem(false);
        }
        #endregion
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            try
            {
                ItemImage = null;
                button = null;
                foundAnimation = null;
                InitItemSignal = null;
                Resources.UnloadUnusedAssets();
            }
            catch (Exception e)
            {
				VBLog.LogHandledException(new LogException("[MysteryItemView]: " + "Cleanup" + ": " + "Error", e));
			}
            finally
            {
                base.Cleanup();
            }
        }
        #endregion
    }
}
