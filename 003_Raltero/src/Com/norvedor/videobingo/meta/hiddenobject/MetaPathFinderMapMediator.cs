/*
 * Drives the path-finder map screen: it wires dependencies and signal listeners in OnInit,
 * refreshes the collectible counter and the current node's state on each processed spin result,
 * and shows a tooltip over the clicked node. Level completion arrives from node views through
 * MetaPathFinderLevelCompleteSignal and leaves, one second later, as MetaNodeCompletionSignal.
 * Paging is worked out here from the current node and levelsPerScreen, which decides how many of
 * view.screens go into view.screensToShow before the base progression update runs. One celebration
 * particle is spawned on top-level completion and destroyed on returning to bingo, and Cleanup
 * detaches the listeners added in OnInit.
 */
using System;
using Zenject;
using UnityEngine;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaPathFinderMapMediator : ProgressionMapSceneViewMediator
    {
        /// <summary>
        /// Typed copy of the injected view; the setter also pushes it into base.view so the base
        /// mediator and this class work on the same instance.
        /// </summary>
        private MetaPathFinderMapView _view;
        /// <summary>
        /// Celebration effect spawned on top-level completion; while it is non-null a second spawn
        /// is blocked, until OnBackToBingo clears it.
        /// </summary>
        private GameObject completeParticle;

        [Inject]
        public MetaPathFinderMapView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject]
        public CollectionsModel collectionsModel { get; set; }

        [Inject]
        public ProcessMetaPathFinderSpinResult processResult { get; set; }

        [Inject]
        public MetaPathFinderModel pathFinderModel { get; set; }

        [Inject]
        public MetaPathFinderAssets assetManager { get; set; }

        [Inject]
        public ShowMetaPathFinderRewardPanel showRewardPanel { get; set; }

        [Inject]
        public ShowDialogSignal showDialogSignal { get; set; }

        [Inject]
        public MetaPathFinderLevelCompleteSignal levelCompleteSignal { get; set; }

        [Inject]
        public MetaNodeCompletionSignal metaNodeCompleteSignal { get; set; }

        [Inject]
        public PlayNPCAnimationSignal playNPCAnimationSignal { get; set; }

        [Inject]
        public OnTLCCompleteSignal onTLCCompleteSignal { get; set; }        
		
		[Inject]
        public OnBackToBingo onBackToBingo { get; set; }        

        public override void OnInit()
        {
            base.OnInit();

            // The view's asset references are initialized before being published through
            // assetManager.References, which node views later use to look up prefabs by name.
            view.assetManager.Init();
            assetManager.References = view.assetManager;
            // The shared status message starts hidden; ShowStatusMessage reparents it onto
            // whichever node is clicked.
            view.assetManager.statusMessage.gameObject.SetActive(false);

            processResult.AddListener(ProcessSpinResult);
            showRewardPanel.AddListener(ShowRewardDialog);
            levelCompleteSignal.AddListener(NotifyLevelComplete);
            playNPCAnimationSignal.AddListener(PlayNPCAnimation);

            // Subscribing depends on the view flag, and Cleanup checks the same flag before
            // removing this listener.
            if (view._ShowTLCCompletionEffect)
                onTLCCompleteSignal.AddListener(ShowTLCCompletionParticle);
				
			onBackToBingo.AddListener(OnBackToBingo);
        }

        #region Spin Result
        /// <summary>
        /// While the metagame is incomplete, each spin result updates the counter when enabled and
        /// re-renders the current node, which may start its completion sequence; once complete, the
        /// counter is hidden and only the completion text is toggled.
        /// </summary>
        private void ProcessSpinResult()
        {
            // If metagame is complete disable the counter
            // Else update collectibles on each start and update the node's states
            if (!pathFinderModel.isMetaGameComplete)
            {
                // Update collectible status
                if (view._ShowCollectibleCounter)
                {
                    if (view._CollectibleCounterObject != null)
                    {
                        view._CollectibleCounterObject.SetActive(true);
                        int current = collectionsModel.GetCollectiblesCount();
                        int required = pathFinderModel.GetCollectiblesRequiredForLevel(progressionModel.CurrentNode);
                        var currentStatus = progressionModel.CurrentNodeStatus;

                        // If the level is stretch level and it's still in progress, then set current to main level's collectibles required
                        // Or if the required collectibles has been collected then show the final value
                        if (currentStatus == ENUM_NODE_PROGRESSION_STATUS.INPROGRESS
                            || currentStatus == ENUM_NODE_PROGRESSION_STATUS.UNLOCKED
                            || current >= required)
                            current = required;

                        // The count shown is clamped to required when the node is UNLOCKED or
                        // INPROGRESS, or once enough are collected: 7 collected of 5 shows 5/5,
                        // while a LOCKED node with 3 of 5 shows 3/5.
                        view.UpdateCollectibleCount(current, required);
                    }
                }
                else
                {
                    if (view._CollectibleCounterObject != null)
                        view._CollectibleCounterObject.SetActive(false);
                }

                // Pushes the current status into the node view; a COMPLETED status makes that node
                // dispatch its level-complete signal.
                UpdateCurrrentNodeStatus();
            }
            else
            {
                if (view._CollectibleCounterObject != null)
                    view._CollectibleCounterObject.SetActive(false);
            }

            // Completion Effects
            if (view._ShowTLCCompletionEffect)
            {
                if (view.TLC_Completion_Text != null)
                {
                    // The completion text follows isMetaGameComplete on every spin result, so it
                    // is hidden again while the metagame is incomplete.
                    view.TLC_Completion_Text.SetActive(pathFinderModel.isMetaGameComplete);
                }
            }
        }

        public void UpdateCurrrentNodeStatus()
        {
            var currentStatus = progressionModel.CurrentNodeStatus;
            // The cast yields null when no node exists for the current level or it is another node
            // type, and then nothing is updated.
            MetaPathFinderNodeView currentLevelNode = view.GetNodeForLevel(progressionModel.CurrentNode) as MetaPathFinderNodeView;

            if (currentLevelNode != null)
            {
                currentLevelNode.UpdateCurrentNodeStatus(currentStatus);
            }
        }

        #endregion Spin Result

        #region Status Message
        public override void OnClickNode(NodeSceneView nodeView)
        {
            base.OnClickNode(nodeView);

            ShowStatusMessage(nodeView);
        }

        public void ShowStatusMessage(NodeSceneView nodeView)
        {
            // One status message object is shared by all nodes; reparenting moves it from the
            // previously clicked node to this one.
            view.assetManager.statusMessage.transform.SetParent(nodeView.transform);

            // SetParent keeps the world transform by default, so local position and scale are
            // overwritten afterwards, with the position copied from the node's statusPos.
            view.assetManager.statusMessage.transform.localPosition = nodeView.statusPos.localPosition;
            view.assetManager.statusMessage.transform.localScale = Vector3.one;

            SetNodeTooltip(nodeView);
        }

        /// <summary>
        /// Builds the award text by status: LOCKED nodes show the award only when they are the
        /// current node, UNLOCKED, INPROGRESS and COMPLETED nodes always show it, and any other
        /// status leaves it empty. The text is the level's award passed through
        /// Utility.FormatNumber, followed by " Tokens".
        /// </summary>
        private void SetNodeTooltip(NodeSceneView nodeView)
        {
            var status = progressionModel.GetNodeStatus(nodeView.nodeID);
            string awardStr = "";

            switch (status)
            {
                case ENUM_NODE_PROGRESSION_STATUS.LOCKED:
                    if (progressionModel.CurrentNode == nodeView.nodeID)
                        awardStr = String.Format("{0} Tokens",Utility.FormatNumber((ulong)pathFinderModel.GetAwardForLevel(nodeView.nodeID)));
                    else
                        awardStr = "";
                    break;
                case ENUM_NODE_PROGRESSION_STATUS.UNLOCKED:
                case ENUM_NODE_PROGRESSION_STATUS.INPROGRESS:
                    awardStr = String.Format("{0} Tokens",Utility.FormatNumber((ulong)pathFinderModel.GetAwardForLevel(nodeView.nodeID)));
                    break;
                case ENUM_NODE_PROGRESSION_STATUS.COMPLETED:
                    awardStr = String.Format("{0} Tokens",Utility.FormatNumber((ulong)pathFinderModel.GetAwardForLevel(nodeView.nodeID)));
                    break;
            }

            // Title is the node's name, the second field is always empty and the third is the
            // award text built above.
            view.assetManager.statusMessage.SetText(pathFinderModel.GetNodeName(nodeView.nodeID), "", awardStr);
        }

        #endregion Status Message


        #region Additional Rewards

        private void ShowRewardDialog(MetaPathFinderRewardVO vo)
        {
            // Hands the VO and this map's reward view to the dialog system;
            // MetaPathFinderRewardMediator reads the VO back in OnShow.
            showDialogSignal.Dispatch(vo, view._RewardDialog);
        }

        #endregion Additional Rewards


        #region Level Complete Cases

        private void NotifyLevelComplete(int nodeID)
        {
            // Waits one second before forwarding; with the node mediator's own one-second delay,
            // MetaNodeCompletionSignal fires about two seconds after a node dispatches its
            // level-complete signal.
            LeanTween.delayedCall(1f, () =>
            {
                metaNodeCompleteSignal.Dispatch();
            });
        }

        private void PlayNPCAnimation()
        {
            if (view.npcAnimation != null)
            {
                // Track 0 plays "Main" once, then "Idle" is queued to loop after it with no extra
                // delay.
                view.npcAnimation.state.SetAnimation(0, "Main", false);
                view.npcAnimation.state.AddAnimation(0, "Idle", true, 0);
            }
        }
        #endregion Level Complete Cases

        #region Naigation Btns

        protected override void UpdateNavigationBtns()
        {
            // Buttons are bounded by availableScreens, not by all screens: with 3 available, index
            // 0 disables Prev and index 2 disables Next.
            view.EnablePrevBtn(((view.activeScreen) > 0));
            view.EnableNextBtn(view.activeScreen < (view.availableScreens - 1));
        }
        #endregion Naigation Btns


        #region Progression Update
        protected override void OnUpdateProgression()
        {
            // screensToShow and availableScreens are rebuilt first so the base progression update
            // pages over the current set.
            SetAvailableScreens();

            base.OnUpdateProgression();
        }

        private void SetAvailableScreens()
        {
            // Every screen is parked at an offset first, so screens left out of screensToShow keep
            // these parked positions.
            ResetScreens();

            // Screens up to and including the current node's screen are listed, or all of them
            // once the metagame is complete. With levelsPerScreen 5 and CurrentNode 7 the screen
            // is 1, so screens[0] and screens[1] are listed.
            int targetScreen = GetScreenNumber() + 1;
            if (pathFinderModel.isMetaGameComplete)
                targetScreen = view.screens.Count;
            view.screensToShow.Clear();

            for (int i = 0; i < targetScreen; i++)
            {
                view.screensToShow.Add(view.screens[i]);
            }

            view.availableScreens = view.screensToShow.Count;
        }

        private void ResetScreens()
        {

            var x = 0f;
            for (int i = 0; i < view.screens.Count; i++)
            {
                var screen = view.screens[i];
                var screenWidth = screen.GetComponent<RectTransform>().rect.width;
                // Offsets accumulate width plus a 2000 gap, starting with the first screen: three
                // 1000-wide screens land at x = 3000, 6000 and 9000, keeping their y and z.
                x += screenWidth + 2000f;
                screen.transform.localPosition = new Vector3(x, screen.transform.localPosition.y, screen.transform.localPosition.z);
            }
        }

        protected override int GetScreenNumber()
        {
            // With the metagame complete and CurrentNode 0, the page comes from
            // MapScreenOnTLCComplete: FIRST_PAGE gives 0, any other value the last screen.
            if (progressionModel.CurrentNode == 0 && pathFinderModel.isMetaGameComplete)
            {
                if (view.MapScreenOnTLCComplete == MetaPathFinderMapView.ENUM_MAP_SCREEN.FIRST_PAGE)
                    return 0;
                else
                    return view.screens.Count - 1;
            }

            // Nodes are grouped 1-based: with 5 per screen, nodes 1 to 5 map to screen 0 and 6 to
            // 10 to screen 1. An exact multiple such as 10 takes this branch, giving 10/5 - 1 = 1;
            // a CurrentNode of 0 outside the completed case gives -1.
            if (progressionModel.CurrentNode % progressionModel.screenInfo.levelsPerScreen == 0)
            {
                return (progressionModel.CurrentNode / progressionModel.screenInfo.levelsPerScreen) - 1;
            }

            // Integer division already truncates before FloorToInt: node 7 with 5 per screen gives
            // 1.
            return Mathf.FloorToInt(progressionModel.CurrentNode / progressionModel.screenInfo.levelsPerScreen);
        }
        #endregion Progression Update


        #region Completion Particle
        private void ShowTLCCompletionParticle()
        {
            // Only one celebration effect exists at a time; further top-level completion signals
            // do nothing until OnBackToBingo destroys it.
            if (completeParticle != null)
                return;
 
            var particlePrefab = view.assetManager.GetPrefabByName("TLC_Celebration_Effect");
            completeParticle = GameObject.Instantiate(particlePrefab);

            if (completeParticle != null)
            {
                // The final parent is celebrationParticlePos; local scale and position are then
                // reset so the effect sits on that anchor at unit scale.
                completeParticle.GetComponent<RectTransform>().SetParent(transform.parent);
                completeParticle.transform.SetParent(view.celebrationParticlePos);
                completeParticle.transform.localScale = Vector3.one;
                completeParticle.transform.localPosition = Vector3.zero;
            }
        }

        private void OnBackToBingo()
        {
            // Destroys the effect and clears the field so the next top-level completion can spawn
            // a new one.
            if (completeParticle != null)
            {
                GameObject.Destroy(completeParticle);
                completeParticle = null;
            }
        }

		#endregion Completion Particle
		
        /// <summary>
        /// Detaches the listeners added in OnInit, destroys the view's asset references and asks
        /// Unity to release unused assets. Errors are logged, not rethrown, and base.Cleanup runs
        /// in finally so it happens even when a step throws.
        /// </summary>
        public override void Cleanup()
        {
            try
            {
                processResult.RemoveListener(ProcessSpinResult);
                showRewardPanel.RemoveListener(ShowRewardDialog);
                levelCompleteSignal.RemoveListener(NotifyLevelComplete);
                playNPCAnimationSignal.RemoveListener(PlayNPCAnimation);
                if (view._ShowTLCCompletionEffect)
                    onTLCCompleteSignal.RemoveListener(ShowTLCCompletionParticle);
				onBackToBingo.RemoveListener(OnBackToBingo);

                // The field is only cleared here; the effect itself is destroyed only in
                // OnBackToBingo.
                completeParticle = null;
                GameObject.Destroy(view.assetManager);
                GC.Collect();
                Resources.UnloadUnusedAssets();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[MetaPathFinderMapMediator]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
