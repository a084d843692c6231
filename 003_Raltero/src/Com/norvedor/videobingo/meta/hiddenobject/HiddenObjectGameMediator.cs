/*
 * Runs the hidden-object minigame screen: it loads the room for the current level, restores saved
 * progress, reacts to background clicks, and wraps up when a level is complete or the player
 * leaves. OnInit gives the view's asset cache to the asset manager, prepares the view and
 * subscribes to five signals and two buttons. Cleanup undoes these and calls base.Cleanup in every
 * case. Opening goes OpenMinigame, then OpenHiddenObjectMinigame, then StartLevel; completion goes
 * OnLevelComplete, the view's fanfare, OnFanfareAnimationComplete, then Continue. All of these
 * coroutines run under one manager name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class HiddenObjectGameMediator : VBSceneMediator
    {
        private HiddenObjectGameView _view;
        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.hiddenobject.HiddenObjectGameMediator";
        /// <summary>
        /// The instantiated room for the last opened level. It is kept between openings so the same
        /// template is not rebuilt, and it is null until the first room is created.
        /// </summary>
        private HiddenObjectLevelView currentLevelView;

        [Inject]
        public new HiddenObjectGameView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        #region Models

        [Inject]
        public MetaHiddenObjectAssets assetManager { get; set; }

        [Inject]
        public MetaHiddenObjectModel model { get; set; }

        [Inject]
        public ConfigModel configModel { get; set; }

        [Inject]
        public NodeProgressionModel nodeProgressionModel { get; set; }

        [Inject]
        public OnHiddenObjectClick onHiddenObjectClickSignal { get; set; }

        [Inject]
        public ShowMissedClickHintSignal showMissedClickHint { get; set; }

        [Inject]
        public ShowSidebarItem showSidebarItem { get; set; }

        [Inject]
        public OpenProgressionMiniGame openMinigame { get; set; }

        [Inject]
        public LevelCompleteSignal levelCompleteSignal { get; set; }

        [Inject]
        public ResetHiddenObjectLevel resetHiddenObjectLevel { get; set; }

        [Inject]
        public ShowDecorativeOptionsDialog showDecorativeOptionsDialog { get; set; }

        [Inject]
        public MetaGameObjectRefs metaGameObjectRefs { get; set; }

        #endregion

        public override void OnInit()
        {
            base.OnInit();

            currentLevelView = null;

            assetManager.References = view.AssetList;
            assetManager.References.Init();
            view.InitView();
            view.configModel = configModel;
            view.metaGameObjectRefs = metaGameObjectRefs;

            openMinigame.AddListener(OpenMinigame);
            levelCompleteSignal.AddListener(OnLevelComplete);
            resetHiddenObjectLevel.AddListener(ResetLevel);
            showSidebarItem.AddListener(OnShowSidebarItem);
            onHiddenObjectClickSignal.AddListener(OnHiddenObjectClicked);
            view.backgroundButton.onClick.AddListener(OnBackgroundClicked);
            view.backToBingoButton.onClick.AddListener(OnBackToBingoButtonPressed);
        }

        public override void Cleanup()
        {
            try
            {
                CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
                openMinigame.RemoveListener(OpenMinigame);
                levelCompleteSignal.RemoveListener(OnLevelComplete);
                resetHiddenObjectLevel.RemoveListener(ResetLevel);
                showSidebarItem.RemoveListener(OnShowSidebarItem);
                onHiddenObjectClickSignal.RemoveListener(OnHiddenObjectClicked);
                view.backgroundButton.onClick.RemoveListener(OnBackgroundClicked);
                view.backToBingoButton.onClick.RemoveListener(OnBackToBingoButtonPressed);
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[HiddenObjectGameMediator]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }

        #region Private methods

        private void OpenMinigame()
        {
            // INPROGRESS opens at once and UNLOCKED waits 1.5 seconds; UNLOCKED is also the status
            // under which HiddenObjectFTUEMediator starts the tutorial. Any other status opens
            // nothing.
            if (nodeProgressionModel.CurrentNodeStatus == ENUM_NODE_PROGRESSION_STATUS.INPROGRESS)
            {
                CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, OpenHiddenObjectMinigame(0.0f));
            }
            else if(nodeProgressionModel.CurrentNodeStatus == ENUM_NODE_PROGRESSION_STATUS.UNLOCKED)
            {
                CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, OpenHiddenObjectMinigame(1.5f));
            }

        }

        private IEnumerator OpenHiddenObjectMinigame(float delayInSec)
        {
            // The help button stays unusable until StartLevel has placed the room. The
            // back-to-bingo button comes back only in Continue or OnBackToBingoButtonPressed.
            metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(false);
            metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;
            yield return new WaitForSeconds(delayInSec);

            view.rightSidebarPanel.SetActive(configModel.isPhone);
            if (configModel.isPhone)
            {
                view.SetPhoneLayout();
            }

            int levelTemplateId = model.GetRoomTemplateId();

            // The room is rebuilt only when there is none yet or the template id has changed. For
            // example, reopening on template 2 after template 2 reuses the existing room, while
            // switching to template 3 destroys it first.
            if (currentLevelView == null || currentLevelView.roomTemplateId != levelTemplateId)
            {
                if (currentLevelView != null)
                {
                    Destroy(currentLevelView.gameObject);
                    currentLevelView = null;
                }

                // Template ids start at 1, so id 1 uses levelTemplateViews[0]. The prefab must
                // carry a HiddenObjectLevelView component.
                currentLevelView = Instantiate(view.levelTemplateViews[levelTemplateId - 1]).GetComponent<HiddenObjectLevelView>();
                // The new room sits at -100000 on every axis until StartLevel, one second later,
                // parents it under roomsParentTransform and moves it to the origin.
                currentLevelView.transform.localPosition = Vector3.one * -100000;
                currentLevelView.transform.localScale = Vector3.one;
            }

            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, StartLevel());
        }

        private IEnumerator StartLevel()
        {
            yield return new WaitForSeconds(1);
            currentLevelView.transform.SetParent(view.roomsParentTransform);
            currentLevelView.transform.localPosition = Vector3.zero;
            currentLevelView.transform.localScale = Vector3.one;
            currentLevelView.transform.SetSiblingIndex(0);

            List<MetaObjectInfo> objsInLevel = new List<MetaObjectInfo>();

            List<MetaObjectInfo> hiddenObjectsInLevel = new List<MetaObjectInfo>();

            // Get the number and type of objects in the level from the config
            foreach (MetaLevelInfo level in model.engineConfig.nodes)
            {
                // The first config node whose id equals currentLevel supplies the objects, the
                // hint cooldown and the sidebar title. If none matches, objsInLevel stays empty
                // and the title and cooldown keep their previous values.
                if (level.id == model.currentLevel)
                {
                    objsInLevel = level.objects;
                    model.hintCooldownDuration = level.refreshTime;
                    view.sidebarTitleText.text = level.name;
                    break;
                }
            }

            // Saved state is used only when it exists, holds at least one object state and belongs
            // to this level; otherwise the level starts with every configured object.
            if (model.resultVO.metaGameWins.saveData != null && model.resultVO.metaGameWins.saveData.objectsState.Count > 0 && model.resultVO.metaGameWins.saveData.levelId == model.currentLevel)
            {
                // Determine which objects should be hidden
                foreach(MetaObjectInfo objInfo in objsInLevel)
                {
                    foreach(ObjectState state in model.resultVO.metaGameWins.saveData.objectsState)
                    {
                        // An object is added when a saved state with its id is marked IsHidden.
                        // For example, config objects 1, 2 and 3, with saved state 2 hidden and 3
                        // not hidden, give a list holding only object 2, in config order.
                        if(objInfo.id == state.id && state.IsHidden)
                        {
                            hiddenObjectsInLevel.Add(objInfo);
                            break;
                        }
                    }
                }

                // All configured objects go to HideObjects first, and only the ones collected
                // above then go to InitLevel.
                currentLevelView.HideObjects(objsInLevel);

                // Initilaize the level with the locked objects
                currentLevelView.InitLevel(hiddenObjectsInLevel);
            }
            else
            {
                // Start at a clean slate initilaizing the level with all objects
                currentLevelView.InitLevel(objsInLevel);
            }

            // This GameObject is activated only after the room is in place, and the help button
            // becomes usable at the same step.
            gameObject.SetActive(true);
            metaGameObjectRefs.GetMetagameHelpBtn().interactable = true;
        }

        private void OnLevelComplete()
        {
            // The view receives OnFanfareAnimationComplete and calls it after its two-second wait
            // plus the clip length.
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, view.PlayLevelCompleteAnim(OnFanfareAnimationComplete));
        }

        internal void OnFanfareAnimationComplete()
        {
            // The reset signal reaches this class's ResetLevel and the hint mediator's ResetLevel.
            // This re-enables the view's buttons and stops any hint cooldown before the decorative
            // options dialog is dispatched half a second later.
            resetHiddenObjectLevel.Dispatch();
            gameObject.SetActive(false);
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, Continue());
        }

        IEnumerator Continue()
        {
            yield return new WaitForSeconds(0.5f);
            metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(true);
            metaGameObjectRefs.GetBackToBingoBtn().interactable = false;
            metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;
            showDecorativeOptionsDialog.Dispatch();
        }

        private void OnShowSidebarItem(MetaObjectInfo objInfo)
        {
            view.InitNextSidebarItem(objInfo);
        }

        #endregion

        #region Event handlers

        private void OnBackgroundClicked()
        {
            // Every third background click in a row shows the missed-click hint and restarts the
            // count. Clicks 1 and 2 only count; click 3 dispatches the hint and sets the count
            // back to 0. A hidden-object click in between also resets the count.
            model.backgroundClickCount++;

            if (model.backgroundClickCount >= 3)
            {
                showMissedClickHint.Dispatch();
                model.backgroundClickCount = 0;
            }
        }

        private void OnHiddenObjectClicked(int id)
        {
            model.backgroundClickCount = 0;
        }

        private void OnBackToBingoButtonPressed()
        {
            // Leaving mid-level dispatches the same reset as level completion, restores the shared
            // buttons, hides this GameObject and then saves metagame data with true.
            resetHiddenObjectLevel.Dispatch();
            metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(true);
            metaGameObjectRefs.GetMetagameHelpBtn().interactable = true;
            gameObject.SetActive(false);
            metaGameObjectRefs.GetMetaGameContainer().SaveMetagameData(true);
        }

        private void ResetLevel()
        {
            view.ResetLevel();
        }

        #endregion
    }
}
