/*
 * Drives one entry of the mystery item menu from model state and shared signals. The view raises
 * InitItemSignal once it has been given an item, and the mediator then writes the item's name and
 * the status taken from the model. Every entry hears every room-object click, room update and
 * reset, so each handler either filters by item id or applies only to its own view. The listeners
 * added in OnInit are removed in Cleanup, which runs base.Cleanup even if a removal throws.
 */
using System;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.mystery
{
    public class MysteryItemMenuObjectMediator : VBSceneMediator
    {
        #region INJECTION

        private MysteryItemMenuObjectView _view;
        [Inject]
        public new MysteryItemMenuObjectView view
        {
            get
            {
                return _view;
            }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject]
        public MetaMysteryModel mysteryModel { get; set; }

        [Inject]
        public OnMysteryObjectClick onMysteryObjectClick { get; set; }

        [Inject]
        public UpdateMysteryRoomSignal updateMysteryRoomSignal { get; set; }
        [Inject]
        public ResetMysteryRoomSignal resetMysteryRoomSignal { get; set; }

        #endregion

        #region Public Methods

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            view.InitItemSignal.AddListener(InitItem);
            updateMysteryRoomSignal.AddListener(UpdateStatus);
            onMysteryObjectClick.AddListener(OnRoomObjectClicked);
            resetMysteryRoomSignal.AddListener(OnResetLevel);
        }

        public void InitItem()
        {
            view.SetItemName(view.ItemInfo.name);
            UpdateStatus();
        }

        private void UpdateStatus()
        {
            // Looks the status up by this entry's item id, so it must run only after the view has
            // been given an item; until then ItemId is 0.
            view.UpdateStatus(mysteryModel.currentItemsStatus[view.ItemId]);
        }

        private void OnRoomObjectClicked(int itemID)
        {
            // Each click carries the id of the item found in the room, so only the matching entry
            // marks itself found.
            if (view.ItemId == itemID)
            {
                view.SetItemFound();
            }
        }

        private void OnResetLevel()
        {
            view.ResetItem();
        }

        #endregion
        #region Cleanup
        public override void Cleanup()
        {
            try
            {
                view.InitItemSignal.RemoveListener(InitItem);
                updateMysteryRoomSignal.RemoveListener(UpdateStatus);
                onMysteryObjectClick.RemoveListener(OnRoomObjectClicked);
                resetMysteryRoomSignal.RemoveListener(OnResetLevel);
            }
            catch (Exception e)
            {
				VBLog.LogHandledException(new LogException("[MysteryItemMenuObjectMediator]: " + "Cleanup" + ": " + "Error", e));
			}
            finally
            {
                base.Cleanup();
            }
        }
        #endregion
    }
}
