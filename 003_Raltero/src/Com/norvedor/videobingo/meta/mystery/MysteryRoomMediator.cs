/*
 * Sets up the mystery room when a level starts. On StartMysteryLevelSignal it takes the room id
 * from the model, activates that room's object group, builds its item views and sets the
 * background. It then passes each item in the model's status map its info, so each room object
 * mediator can wire itself up. Finally it refreshes the level info, re-enables the back and help
 * buttons, toggles the fade overlay, and reports the level complete straight away if every object
 * is already found.
 */
using UnityEngine;
using System;
using Zenject;

namespace com.norvedor.videobingo.meta.mystery
{
    public class MysteryRoomMediator : VBMediator
    {
        #region INJECTION

        private MysteryRoomView _view;
        [Inject]
        public new MysteryRoomView view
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
        public MetaMysteryAssets assetManager { get; set; }

        [Inject]
        public MetaMysteryModel mysteryModel { get; set; }

        [Inject]
        public StartMysteryLevelSignal startMysteryLevelSignal { get; set; }

        [Inject]
        public UpdateLevelInfoSignal updateLevelInfoSignal { get; set; }

        [Inject]
        public MysteryLevelCompletionSignal metaNodeCompleteSignal { get; set; }

        [Inject]
        public MetaGameObjectRefs metaGameObjectRefs { get; set; }

        #endregion

        const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.mystery.MysteryRoomMediator";

        #region Public Methods

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            startMysteryLevelSignal.AddListener(OnLoadRoom);
        }

        private void OnLoadRoom()
        {
            // Must be set before InitItemViews, which picks the room group by RoomId - 1, and
            // before OnUpdateRoom, which indexes the views that InitItemViews builds.
            view.RoomId = mysteryModel.GetCurrentRoomId();
            view.InitItemViews();
            view.SetBGSprite(assetManager.References.GetRoomBGSprite(view.RoomId));
            OnUpdateRoom();
            updateLevelInfoSignal.Dispatch();
            metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(true);
            metaGameObjectRefs.GetMetagameHelpBtn().interactable = true;
            // Level 8 alone shows the fade overlay; every other level hides it.
            if(mysteryModel.currentLevel == 8)
            {
                view.ShowFade();
            }
            else
            {
                view.HideFade();
            }

            if (mysteryModel.AllRoomObjectsFound())
            {
                // Dispatched with true here, as in the room objects' completion check, whereas a
                // single click dispatches false.
                metaNodeCompleteSignal.Dispatch(true);
            }
        }

        #region Init
        private void OnUpdateRoom()
        {
            foreach(var v in mysteryModel.currentItemsStatus)
            {
                // view[key] maps the 1-based item id to ItemViews[key - 1]. InitItem on that
                // object view raises its InitItemSignal, which the object's own mediator handles.
                view[v.Key].InitItem(mysteryModel.GetItemInfo(mysteryModel.currentLevel, v.Key));
            }
        }
        #endregion
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            try
            {
                CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
                startMysteryLevelSignal.RemoveListener(OnLoadRoom);
            }
            catch (Exception e)
            {
				VBLog.LogHandledException(new LogException("[MysteryRoomMediator]: " + "Cleanup" + ": " + "Error", e));
			}
            finally
            {
                base.Cleanup();
            }
        }
        #endregion
    }
}
