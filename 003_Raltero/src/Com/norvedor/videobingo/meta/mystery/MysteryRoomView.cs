/*
 * Manages the room scene: RoomObjects holds one GameObject group per room, with room ids counting
 * from 1. InitView deactivates every group. InitItemViews activates the group for RoomId and
 * orders its object views by ItemID, after which the indexer returns the view for a 1-based item
 * id. UnloadRoom deactivates all groups and clears the views.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.mystery
{
    public class MysteryRoomView : VBView
    {
        #region INJECTION
        public Image ImageBackground;
        public List<GameObject> RoomObjects;
        public GameObject fade;
        #endregion

        public int RoomId { get; set; }
        public List<MysteryRoomObjectView> ItemViews { get; set; }


        #region Public Methods

        public override bool InitView()
        {
            base.InitView();
            for (int i = 0; i < RoomObjects.Count; i++)
            {
                RoomObjects[i].SetActive(false);
            }
            return true;
        }

        #region Init
        public void InitItemViews()
        {
            // RoomId 3 selects RoomObjects[2]; RoomId must be set first and lie between 1 and the
            // number of groups.
            RoomObjects[RoomId - 1].SetActive(true);
            ItemViews = new List<MysteryRoomObjectView>();
            // Passing true includes inactive children, since the objects may currently be hidden.
            MysteryRoomObjectView[] arr = RoomObjects[RoomId - 1].GetComponentsInChildren<MysteryRoomObjectView>(true);
            for(int i = 0; i < arr.Length; i++)
            {
                // Slot i holds the view whose ItemID is i + 1, or null if no view has that id.
                // E.g. children with ids 2, 1, 3 fill the slots with ids 1, 2, 3, while InitView
                // and ResetItem run in child order.
                ItemViews.Add(Array.Find(arr, (MysteryRoomObjectView p) => p.ItemID == i + 1));
                arr[i].InitView();
                arr[i].ResetItem();
            }
        }
        #endregion

        public MysteryRoomObjectView this[int index]
        {
            get
            {
                // Item id 1 maps to ItemViews[0].
                return ItemViews[index - 1];
            }
        }

        public void SetBGSprite(Sprite bgSprite)
        {
            ImageBackground.sprite = bgSprite;
        }

        public void UnloadRoom()
        {
            for (int i = 0; i < RoomObjects.Count; i++)
            {
                RoomObjects[i].SetActive(false);
            }
            ItemViews.Clear();
        }

        public void ShowFade()
        {
            if (fade != null)
            {
                fade.SetActive(true); 
            }
        }

        public void HideFade()
        {
            if (fade != null)
            {
                fade.SetActive(false);
            }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            try
            {
                ImageBackground = null;
                ItemViews = null;
                Resources.UnloadUnusedAssets();
            }
            catch (Exception e)
            {
				VBLog.LogHandledException(new LogException("[MysteryRoomView]: " + "Cleanup" + ": " + "Error", e));
			}
            finally
            {
                base.Cleanup();
            }
        }
        #endregion
    }
}
