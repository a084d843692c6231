/*
 * Handles one hidden object in a room: wiring its click, showing hints and running the find
 * sequence. A click hides the back and help buttons, plays the found animation, records the find
 * in the model, broadcasts the item id and floats the award text; one second later it requests the
 * selection feedback dialog. When that dialog reports completion, the level info is refreshed and,
 * if all objects are found, completion is dispatched. Every object mediator hears every click, so
 * all of them disable their items and clear hint glows and the shared coroutine manager.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo.meta.mystery
{
    public class MysteryRoomObjectMediator : VBMediator
    {
        #region INJECTION

        private MysteryRoomObjectView _view;
        [Inject]
        public new MysteryRoomObjectView view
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
        public UpdateMysteryRoomSignal updateMysteryRoomSignal { get; set; }

        [Inject]
        public ResetMysteryRoomSignal resetMysteryRoomSignal { get; set; }

        [Inject]
        public OnMysteryObjectClick onMysteryObjectClick { get; set; }

        [Inject]
        public UpdateLevelInfoSignal updateLevelInfoSignal { get; set; }

        [Inject]
        public ShowHintGlow showHintGlow { get; set; }
        [Inject]
        public MetaMysteryAssets assetReference { get; set; }

        [Inject]
        public ShowItemSelectionFeedBack showItemSelectionFeedBack { get; set; }

        [Inject]
        public MetaGameMysteryDialogCompleted metaGameMysteryDialogCompleted { get; set; }

        [Inject]
        public MysteryLevelCompletionSignal metaNodeCompleteSignal { get; set; }

        [Inject]
        public MetaGameObjectRefs metaGameObjectRefs { get; set; }


        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;

        #endregion

        /// <summary>
        /// The name is a constant, so every instance starts and removes its coroutines under the
        /// same manager.
        /// </summary>
        const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.mystery.MysteryRoomObjectMediator";

        /// <summary>
        /// The one-second delay between a click and the selection feedback dialog, created once and
        /// reused.
        /// </summary>
        WaitForSeconds waitTimeItemSelection = new WaitForSeconds(1.0f);
        /// <summary>
        /// Rebuilt for each hint from the current level's hintRevealTime, in seconds.
        /// </summary>
        WaitForSeconds waitTime;
        GameObject glowObject;

        #region Public Methods

        public override void OnInit()
        {
            base.OnInit();
           
            // The view's mysteryModel field is set here rather than injected.
            view.mysteryModel = mysteryModel;
            view.InitItemSignal.AddListener(InitItem);

            updateMysteryRoomSignal.AddListener(UpdateStatus);
            resetMysteryRoomSignal.AddListener(OnResetLevel);
            showHintGlow.AddListener(OnShowHintGlow);
            onMysteryObjectClick.AddListener(MysteryObjectClick);
        }

        #region INIT
        public void InitItem()
        {
            // Removed first, so repeated inits keep a single click handler.
            view.button.onClick.RemoveListener(OnItemClicked);
            view.button.onClick.AddListener(OnItemClicked);
            view.SetItemSprite(assetManager.References.GetRoomObjectById(mysteryModel.RoomId, view.ItemID));
            UpdateStatus();
        }

        private void UpdateStatus()
        {
            // Items absent from the current status map keep whatever state they already had.
            if (mysteryModel.currentItemsStatus.ContainsKey(view.ItemID))
            {
                view.UpdateStatus(mysteryModel.currentItemsStatus[view.ItemID]);
            }
        }
        #endregion

        #region EVENTS
        private void OnItemClicked()
        {
            metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(false);
            metaGameObjectRefs.GetMetagameHelpBtn().gameObject.SetActive(false);
            view.OnItemClicked();
            mysteryModel.AddItemFound(view.ItemID);
            // Every room object mediator, this one included, handles this broadcast: each disables
            // its item and drops its hint glow and the shared coroutine manager. The menu entry
            // with this id is marked found.
            onMysteryObjectClick.Dispatch(view.ItemID);
            ShowAward();
            // Started after the broadcast, whose handlers remove the shared coroutine manager;
            // starting it before the broadcast would place it under a manager that is then
            // removed.
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, ShowItemSelectionFeedBack());
            // false marks a single find; the true dispatch for a finished level comes only after
            // the feedback dialog.
            metaNodeCompleteSignal.Dispatch(false);
        }

        private void ShowAward()
        {
            // The award text floats above the object as "+" followed by the item's award, e.g.
            // "+50" for an award of 50.
            GameObject itemAwardText = assetManager.References.GetPrefabByName("PfItemAwardText");
            view.ShowAwardText(itemAwardText, "+" + view.ItemInfo.award);
            commonGameObjectRefs.GetAudioController().PlaySound("SFX_Mystery_ItemFound", false);
        }

        IEnumerator ShowItemSelectionFeedBack()
        {
            yield return waitTimeItemSelection;
            showItemSelectionFeedBack.Dispatch(new MetaGameItemSelectionFeedBackVO(mysteryModel.RoomId, view.ItemID));
            // Subscribed only after the feedback request, and removed again on the first
            // SelectionFeedBack completion.
            metaGameMysteryDialogCompleted.AddListener(OnItemSelectionDialogComplete);
        }

        public void OnItemSelectionDialogComplete(MetaGameDialogVO.DialogType dialogType)
        {
            // When other dialog types finish, the listener stays in place.
            if(dialogType == MetaGameDialogVO.DialogType.SelectionFeedBack)
            {
                metaGameMysteryDialogCompleted.RemoveListener(OnItemSelectionDialogComplete);
                updateLevelInfoSignal.Dispatch();
                CheckForLevelComplete();
            }
        }

        private void OnShowHintGlow(HintInfo hintinfo)
        {
            // Hints are broadcast to all objects; only an active object with the hinted id shows
            // the glow.
            if(gameObject.activeInHierarchy && hintinfo.itemId == view.ItemID)
            {
                // E.g. a hintRevealTime of 5 keeps the glow for five seconds before HideHint
                // destroys it.
                waitTime = new WaitForSeconds(mysteryModel.GetCurrentLevelInfo().hintRevealTime);
                glowObject = Instantiate(assetReference.References.GetPrefabByName("PfHintItem"));
                glowObject.transform.parent = view.ItemImage.transform;
                // Centred on the item image at unit scale so the glow sits over the object.
                glowObject.transform.localPosition = new Vector3(0, 0, 0);
                glowObject.transform.localScale = new Vector3(1, 1, 1);
                CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, HideHint());
            }
        }

        private IEnumerator HideHint()
        {
            yield return waitTime;
            Destroy(glowObject);
            glowObject = null;
        }


        public void MysteryObjectClick(int itemid)
        {
            // Runs for every object on any click, so all items stay disabled until a later status
            // update re-enables the unlocked ones.
            view.EnableItem(false);

            if (glowObject != null)
            {
                Destroy(glowObject);
                glowObject = null;
            }

            CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
        }

        private void CheckForLevelComplete()
        {
            if (mysteryModel.AllRoomObjectsFound())
            {
                // While the completion flow runs, the back button is hidden and the help button is
                // made non-interactable.
                metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(false);
                metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;
                metaNodeCompleteSignal.Dispatch(true);
            }
        }

        private void OnResetLevel()
        {
            view.ResetItem();
        }
        #endregion
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            try
            {
                // Also unsubscribes the dialog listener, which can still be attached if the
                // feedback dialog never completed.
                CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
                view.InitItemSignal.RemoveListener(InitItem);
                view.button.onClick.RemoveListener(OnItemClicked);

                updateMysteryRoomSignal.RemoveListener(UpdateStatus);
                resetMysteryRoomSignal.RemoveListener(OnResetLevel);
                showHintGlow.RemoveListener(OnShowHintGlow);

                onMysteryObjectClick.RemoveListener(MysteryObjectClick);

                metaGameMysteryDialogCompleted.RemoveListener(OnItemSelectionDialogComplete);

                if (glowObject != null)
                {
                    Destroy(glowObject);
                    glowObject = null;
                }
            }
            catch (Exception e)
            {
				VBLog.LogHandledException(new LogException("[MysteryItemMediator]: " + "Cleanup" + ": " + "Error", e));
			}
            finally
            {
                base.Cleanup();
            }
        }
        #endregion
    }
}
