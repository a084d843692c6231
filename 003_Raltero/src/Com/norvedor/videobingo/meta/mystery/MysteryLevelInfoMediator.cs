/*
 * Keeps the level info panel in step with the mystery game. The panel starts hidden, is shown when
 * a new room loads while the meta game is unfinished, and is hidden again when OnTLCCompleteSignal
 * fires. On UpdateLevelInfoSignal it reads the current level from the model and pushes three
 * values to the view: the collectible cost per item, the level award and the player's collectible
 * total.
 */
using System;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.mystery
{
    public class MysteryLevelInfoMediator : VBSceneMediator
    {
        #region INJECTION
        private MysteryLevelInfoView _view;
        [Inject]
        public new MysteryLevelInfoView view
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
        public CollectionsModel collectionsModel { get; set; }

        [Inject]
        public LoadMysteryRoomSignal loadMysteryRoomSignal { get; set; }

        [Inject]
        public UpdateLevelInfoSignal updateLevelInfoSignal { get; set; }

        [Inject]
        public OnTLCCompleteSignal onTLCCompleteSignal { get; set; }
        #endregion

        #region Public Methods

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            view.ShowLevelInfo(false);
            loadMysteryRoomSignal.AddListener(OnLoadMysteryRoom);
            updateLevelInfoSignal.AddListener(UpdateLevelInfo);
            onTLCCompleteSignal.AddListener(OnTLCComplete);
        }

        private void OnLoadMysteryRoom(bool newRoomLoad)
        {
            // A reload of the same room (false) leaves the panel as it is.
            if (newRoomLoad)
            {
                view.ShowLevelInfo(!mysteryModel.isMetaGameComplete);
            }
        }

        private void UpdateLevelInfo()
        {
            // Shown unconditionally, even if the load handler kept the panel hidden.
            view.ShowLevelInfo(true);
            int currentLevelId = mysteryModel.currentLevel;
            int numberOfItemsInLevel = mysteryModel.GetLevelInfo(currentLevelId).items.Count;
            // Integer division spreads the level's requirement evenly over its items. For example,
            // 12 required over 4 items gives 3 per pick, and 10 over 3 also gives 3, with the
            // remainder dropped. A level with no items makes this division throw.
            int collectibleReqPerItem = mysteryModel.GetCollectiblesRequiredForLevel(currentLevelId) / numberOfItemsInLevel;
            view.SetLevelInfo(collectibleReqPerItem, mysteryModel.GetAwardForLevel(currentLevelId),
                collectionsModel.GetCollectiblesCount());
        }

        public void OnTLCComplete()
        {
            view.ShowLevelInfo(false);
        }

        #endregion
        #region Cleanup
        public override void Cleanup()
        {
            try
            {
                loadMysteryRoomSignal.RemoveListener(OnLoadMysteryRoom);
                updateLevelInfoSignal.RemoveListener(UpdateLevelInfo);
                onTLCCompleteSignal.RemoveListener(OnTLCComplete);
            }
            catch (Exception e)
            {
				VBLog.LogHandledException(new LogException("[MysteryLevelInfoMediator]: " + "Cleanup" + ": " + "Error", e));
			}
            finally
            {
                base.Cleanup();
            }
        }
        #endregion
    }
}
