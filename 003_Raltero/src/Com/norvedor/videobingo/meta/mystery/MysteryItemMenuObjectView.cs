/*
 * Shows one item of the mystery menu: its name, a marker that appears once the item is found, and
 * a pulsing scale tween on the name while it is still to be found. InitItem stores the item and
 * raises InitItemSignal so the mediator can fill in the text and status. Status values then switch
 * the marker and the tween. The tween handle is kept in one field so it can be cancelled before a
 * new tween starts or when the item is marked found.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using com.norvedor.videobingo.zenject;

using com.norvedor.videobingo.common;

namespace com.norvedor.videobingo.meta.mystery
{
    public class MysteryItemMenuObjectView : VBSceneView
    {
        #region INJECTION

        public Text ItemNameText;
        public GameObject ItemFoundMarker;
        public Signal InitItemSignal = new Signal();

        [HideInInspector]
        public int ItemId { get; set; }

        public MysteryItemInfo ItemInfo { get; set; }
        #endregion
        private LTDescr tween;

        #region Public Methods

        public override bool InitView()
        {
            base.InitView();
            ResetItem();
            return true;
        }

        #region Init
        public void SetItemName(string value)
        {
            ItemNameText.text = value;
        }

        public void InitItem(MysteryItemInfo itemInfo)
        {
            ItemId = itemInfo.id;
            ItemInfo = itemInfo;
            InitItemSignal.Dispatch();
        }

        public void UpdateStatus(ENUM_NODE_PROGRESSION_STATUS status)
        {
            // INPROGRESS leaves the marker and the tween as they are. LOCKED and UNLOCKED both
            // hide the marker, and only UNLOCKED starts the pulse.
            switch (status)
            {
                case ENUM_NODE_PROGRESSION_STATUS.LOCKED:
                    ItemFoundMarker.SetActive(false);
                    break;

                case ENUM_NODE_PROGRESSION_STATUS.UNLOCKED:
                    ItemFoundMarker.SetActive(false);
                    OnAnimateItemText();
                    break;

                case ENUM_NODE_PROGRESSION_STATUS.INPROGRESS:
                    break;

                case ENUM_NODE_PROGRESSION_STATUS.COMPLETED:
                    ItemFoundMarker.SetActive(true);
                    break;
            }
        }
        #endregion

        public void SetItemFound()
        {
            RemoveTween();
            UpdateStatus(ENUM_NODE_PROGRESSION_STATUS.COMPLETED);
        }

        public void OnAnimateItemText()
        {
            RemoveTween();
            if (tween == null)
            {
                // Shrinks the name to 0.9 over 0.85 seconds with a ping-pong loop. The completion
                // chain scales it to 1.1 and then back to 1, each step also taking 0.85 seconds.
                tween = LeanTween.scale(ItemNameText.gameObject, new Vector3(0.9f, 0.9f, 0.9f), 0.85f).setOnComplete(()=> {
                    LeanTween.scale(ItemNameText.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.85f).setOnComplete(()=> {
                        LeanTween.scale(ItemNameText.gameObject, Vector3.one, 0.85f);
                    });
                }).setLoopPingPong();
            }
        }

        private void RemoveTween()
        {
            ItemNameText.transform.localScale = Vector3.one;
            // The scale is put back to 1 first; then every tween on the name object is cancelled,
            // not only the stored one.
            if (tween != null && tween.id > -1)
            {
                LeanTween.cancel(ItemNameText.gameObject);
                tween = null;
            }
        }

        public void ResetItem()
        {
            // 0 stands for "no item" until InitItem assigns a real id.
            ItemId = 0;
            ItemFoundMarker.SetActive(false);
        }
        #endregion
        #region Cleanup
        public override void Cleanup()
        {
            try
            {
                ItemFoundMarker = null;
                InitItemSignal = null;
                RemoveTween();
                Resources.UnloadUnusedAssets();
            }
            catch (Exception e)
            {
				VBLog.LogHandledException(new LogException("[MysteryItemMenuObjectView]: " + "Cleanup" + ": " + "Error", e));
			}
            finally
            {
                base.Cleanup();
            }
        }
        #endregion
    }
}
