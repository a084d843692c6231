/*
 * Connects the saga map view to the saga and progression models through signals. OnInit builds the
 * asset lookups, hands the progression model to the view, copies the view's NPC animation type
 * into the saga model and subscribes handlers; Cleanup removes them, cancels the NPC tween and
 * removes the coroutine manager. Spin results update the current node or show the completion
 * effect. NPC animation requests either walk the NPC between node markers or fly it across the
 * screen, dropping a gift when it passes the current sub-level. It also limits the navigable map
 * screens to those up to the current node's screen.
 */
using Zenject;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using System;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaSagaMapMediator : ProgressionMapSceneViewMediator
    {
        #region Public Properties
        /// <summary>
        /// The setter also assigns base.view, so this class and its base work on the same view
        /// instance.
        /// </summary>
        [Inject]
        public MetaSagaMapView view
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
        public MetaSagaAssetReferences assetReferences { get; set; }

        [Inject]
        public MetaSagaModel sagaModel { get; set; }

        [Inject]
        public CollectionsModel collectionsModel { get; set; }

		[Inject]
		public ProcessMetaSagaSpinResult processResult { get; set; }

		[Inject]
		public ShowMetaPathFinderRewardPanel showRewardPanel { get; set; }

        [Inject]
        public ShowDialogSignal showDialogSignal {get;set;}

        [Inject]
        public PlaySagaNPCAnimationSignal playNPCAnimationSignal { get; set; }

        [Inject]
        public OnTLCCompleteSignal onTLCCompleteSignal { get; set; }

        [Inject]
        public ShowNodeTooltip showNodeTooltip { get; set; }

        [Inject]
        public OnLoadingScreenActive onLoadingScreenActive { get; set; }

        [Inject]
        public OnLoadingScreenInactive onLoadingScreenInactive { get; set; }
        #endregion

        #region Private Fields
        MetaSagaMapView _view;
		/// <summary>
		/// One cached wait object, reused by every fly movement.
		/// </summary>
		private WaitForSeconds NPCFlyWaitTime = new WaitForSeconds(2);
		/// <summary>
		/// Shared by StartNPCFlyMovement and OnUpdateNpcPosition; only x differs from the NPC's
		/// local position.
		/// </summary>
		private Vector3 giftDropPosition;
		/// <summary>
		/// Positive while the gift drop is pending; set to -1 once the item is spawned so it is
		/// spawned once per flight.
		/// </summary>
		private float distanceBWNpcAndGiftDropPosition;
        /// <summary>
        /// Handle of the fly tween, cancelled in RemoveTween.
        /// </summary>
        private LTDescr tween;

        [Inject]
        public UpdateSagaNodeInfo updateSagaNodeInfo { get; set; }

        [Inject]
        public PlayerModel playerModel { get; set; }

        [Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public IContainerManager containerManager { get; set; }

        /// <summary>
        /// Name under which the fly coroutine is started; Cleanup removes the manager registered
        /// under the same name.
        /// </summary>
        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.hiddenobject.MetaSagaMapMediator";
        #endregion

        public override void OnInit()
        {
            base.OnInit();

            // Must run before SpawnDropItem, which looks up the drop prefab by name.
            assetReferences.Init();

            view.progressionModel = progressionModel;

            sagaModel.NPCAnimType = view.NPCAnimType;

            processResult.AddListener(ProcessSpinResult);
			showRewardPanel.AddListener(ShowRewardDialog);
            playNPCAnimationSignal.AddListener(PlayNPCAnimation);
            onLoadingScreenActive.AddListener(OnLoadingScreenActive);
            onLoadingScreenInactive.AddListener(OnLoadingScreenInactive);

            // Subscribed only when the view flag is set at init; Cleanup removes the listener
            // either way.
            if (view.ShowTLCCompletionEffect)
            {
                onTLCCompleteSignal.AddListener(ShowMetagameCompletionEffect);
            }
        }

		private void ProcessSpinResult()
		{
            // While the meta game is unfinished, the finish-line NPC is hidden and the current
            // node refreshed; once finished, the completion analytic is sent and the completion
            // effect shown.
            if (!sagaModel.IsMetaGameComplete)
            {
                if (view.NpcOnFinishLine != null)
                    view.NpcOnFinishLine.SetActive(false);
                UpdateCurrrentNodeStatus();
            }
            else
            {
                containerManager.SendAnalyticSignal(new ScreenAnalyticSignal(containerManager.GetTokenBalance(), containerManager.GetCreditBalance(), gameModel.tlcName, gameModel.metagameType, gameModel.VBSessionID, "metagameComplete", ""));

                ShowMetagameCompletionEffect();
            }
		}

        private void ShowMetagameCompletionEffect()
        {
            if (view.NPCAnim != null)
            {
                view.NPCAnim.gameObject.SetActive(false);
            }

            if (view.NpcOnFinishLine != null)
                view.NpcOnFinishLine.SetActive(true);
        }

        public void UpdateCurrrentNodeStatus()
        {
            var status = progressionModel.CurrentNodeStatus;
            // The cast yields null for nodes that are not MetaSagaNodeView, and then only the info
            // signal below is sent.
            var node = view.GetNodeForLevel(progressionModel.CurrentNode) as MetaSagaNodeView;
            if(node != null)
                node.UpdateCurrentNodeStatus(status);

            // MetaSagaNodeInfoMediator handles this signal by refreshing the node info panel.
            updateSagaNodeInfo.Dispatch();
        }

        private void ShowRewardDialog(MetaPathFinderRewardVO vo)
		{
			showDialogSignal.Dispatch(vo ,view.RewardDialog);
		}

        private void PlayNPCAnimation(E_NPC_AnimState state)
        {
            if (view.NPCAnim != null)
            {
                //for map that appears and disappears, reset the position of npc for every node transition
                if(view.NPCAnimType == SAGA_NPC_ANIM_TYPE.REGULAR_MAP)
                {
                    // The view indexer is 1-based. For node 1 the NPC starts at NPCStartMarker;
                    // for node 3 it starts at node 2's marker position with node 3's marker
                    // rotation.
                    var currentMarker = view[progressionModel.CurrentNode].NPCMarker;
                    var previousMarker = (progressionModel.CurrentNode == 1) ? view.NPCStartMarker : view[progressionModel.CurrentNode - 1].NPCMarker;
                    view.NPCAnim.transform.position = progressionModel.CurrentNode == 1 ? view.NPCStartMarker.position : previousMarker.position;
                    view.NPCAnim.transform.rotation = progressionModel.CurrentNode == 1 ? view.NPCStartMarker.rotation : currentMarker.rotation;
                }

                switch (state)
                {
                    case E_NPC_AnimState.Idle:
                        view.NPCAnim.state.SetAnimation(0, "Idle1", true);
                        break;
                    case E_NPC_AnimState.Walk_To_Node:
                        // Main1 loops while walking and Idle1 is queued after 3 seconds, the same
                        // length as the move tween below.
                        view.NPCAnim.state.SetAnimation(0, "Main1", true);
                        view.NPCAnim.state.AddAnimation(0, "Idle1", true, 3);
                        Vector3 toPos = view[progressionModel.CurrentNode].NPCMarker.position;
                        // On arrival SetNPCRotationOnNode turns the NPC to the node marker's
                        // rotation.
                        LeanTween.move(view.NPCAnim.gameObject, toPos, 3).onComplete = SetNPCRotationOnNode;
                        break;
                    // These two states change nothing beyond the marker reset above.
                    case E_NPC_AnimState.Walk_Inprogress:
                        break;
                    case E_NPC_AnimState.Walk_To_Finish:
                        break;
                    case E_NPC_AnimState.Move_To_Drop_Gift:
                        // Run through CoroutineManager under COROUTINES_MANAGER_NAME.
                        CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, StartNPCFlyMovement());
                        break;
                    default:
                        break;
                }
            }
        }

		/// <summary>
		/// After a 2 second wait, parents the NPC to the current node, places it at the negated x
		/// from GetMovementPointInXDirection and tweens it to the positive x over 4 seconds,
		/// calling OnUpdateNpcPosition each update and OnNPCMovementComplete at the end.
		/// </summary>
		IEnumerator StartNPCFlyMovement()
		{
			yield return NPCFlyWaitTime;

			view.NPCAnim.gameObject.SetActive(true);
			view.NPCAnim.transform.SetParent(view.GetNodeForLevel(progressionModel.CurrentNode).transform);
			view.NPCAnim.transform.localPosition = new Vector3(-GetMovementPointInXDirection(), view.NPCAnim.transform.localPosition.y, view.NPCAnim.transform.localPosition.z);

			var nodeView = view.GetNodeForLevel(progressionModel.CurrentNode) as MetaSagaNodeView;

			// Takes only the x of the entry that nodeView returns for the current sub-level id; y
			// and z come from the NPC, so the distance below is horizontal.
			giftDropPosition = new Vector3(nodeView[sagaModel.currentSubLevel.id].transform.localPosition.x, view.NPCAnim.transform.localPosition.y, view.NPCAnim.transform.localPosition.z);

			// For example, NPC at x -480 and drop x 50 give a starting distance of 530.
			distanceBWNpcAndGiftDropPosition = Vector3.Magnitude(giftDropPosition - view.NPCAnim.transform.localPosition);

            tween = LeanTween.moveLocal(view.NPCAnim.gameObject, new Vector3(GetMovementPointInXDirection(), 
                                                                view.NPCAnim.transform.localPosition.y, 
                                                                view.NPCAnim.transform.localPosition.z), 4)
							   .setOnUpdateVector3(OnUpdateNpcPosition)
                               .setOnComplete(() => { OnNPCMovementComplete(); });
		}

        private void RemoveTween()
        {
            if(tween != null)
            {
                // Cancels only when the tween id is valid.
                if(tween.id > -1)
                {
                    LeanTween.cancel(tween.id);
                    tween = null;
                }
            }
        }
		
		/// <summary>
		/// Keeps the smallest distance seen; the first update where the distance grows means the
		/// NPC has passed the drop point. With distances 530, 200, 20, then 60, the item spawns on
		/// the update at 60. A starting distance of 0 drops nothing.
		/// </summary>
		private void OnUpdateNpcPosition(Vector3 pos)
		{
			if(distanceBWNpcAndGiftDropPosition > 0)
			{
                var magnitude = Vector3.Magnitude(giftDropPosition - view.NPCAnim.transform.localPosition);
				if(magnitude <= distanceBWNpcAndGiftDropPosition)
				{
                    distanceBWNpcAndGiftDropPosition = magnitude;
				}
				else
				{
					distanceBWNpcAndGiftDropPosition = -1;

					SpawnDropItem();
				}
			}
		}

		private void SpawnDropItem()
		{
			var itemGO = assetReferences.GetPrefabByName("PfDropItem");
			var parent = view.GetNodeForLevel(progressionModel.CurrentNode).transform;
            Sprite yellowGiftSpript = null;
			float yMovementValue = 2f;

            // Above 2, the second gift sprite is used and one item is dropped; otherwise the first
            // sprite is used and the count is dropped as is. A requirement of 5 gives one item, a
            // requirement of 2 gives two.
            int moveItemCoint = sagaModel.currentSubLevel.collectiblesRequired;

			if (moveItemCoint > 2)
			{
				yellowGiftSpript = assetReferences.GetGiftSpriteByIndex(1);
				
                moveItemCoint = 1;
			}
			else
			{
				yellowGiftSpript = assetReferences.GetGiftSpriteByIndex(0);
			}

            // Items start at the NPC's local position under the current node.
            CoinAnimator.ObjectRunnerWithDropAnim(itemGO, parent, 
                                                  view.NPCAnim.transform.localPosition, 
                                                  yellowGiftSpript, null, yMovementValue, 0.35f, moveItemCoint);
		}

		private void OnNPCMovementComplete()
		{
            // Re-arms drop tracking with a positive value; StartNPCFlyMovement recomputes it
            // before the next flight.
            distanceBWNpcAndGiftDropPosition = 1f;
			// Returns the NPC from the node to this mediator's transform and hides it.
			view.NPCAnim.transform.SetParent(transform);
			view.NPCAnim.gameObject.SetActive(false);

            RemoveTween();
		}

		/// <summary>
		/// Converts the right screen edge to world x through the game camera, then scales and
		/// offsets it. A world x of 5 gives 5 * 64 + 160 = 480, so the NPC flies from local x -480
		/// to 480.
		/// </summary>
		private float GetMovementPointInXDirection()
		{
			Camera vbCamera = CommonReferenceCache.instance.gameObjectRefs.GetVBCamera();
			float movementValue = 64.0f;
			var worldPoint = vbCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));
			
			return worldPoint.x * movementValue + 160;
		}

        private void SetNPCRotationOnNode()
        {
            if (view.NPCAnim != null)
            {
                var marker = view[progressionModel.CurrentNode].NPCMarker;
                view.NPCAnim.transform.rotation = marker.rotation;
            }
        }

        public override void OnEnableUIInteraction(bool enable)
		{
            view.EnableArrowButtons(enable);
        }

        #region PathFinder Map Scrolling
        protected override void UpdateNavigationBtns()
		{
            // With 3 available screens, Prev is off on screen 0 and Next is off on screen 2.
            view.EnablePrevBtn(view.activeScreen > 0);
            view.EnableNextBtn(view.activeScreen < view.availableScreens - 1);
        }

        protected override void OnUpdateProgression()
        {
            // Runs before base.OnUpdateProgression so availableScreens is already updated when the
            // base runs.
            SetAvailableScreens();

            base.OnUpdateProgression();
        }

        private void SetAvailableScreens()
        {
            // Screens 0 through the current node's screen are shown, or every screen once the meta
            // game is complete. A node on screen 1 gives screens 0 and 1 and availableScreens 2.
            int toPopulateScreen = GetScreenNumber() + 1;
            if (sagaModel.IsMetaGameComplete)
            {
                toPopulateScreen = view.screens.Count;
            }
            
            // Populate the maps screens according to the current progression
            if (view.screensToShow == null) view.screensToShow = new List<GameObject>();
            view.screensToShow.Clear();
            for (int i = 0; i < toPopulateScreen; i++)
            {
                view.screensToShow.Add(view.screens[i]);
            }

            view.availableScreens = view.screensToShow.Count;
        }

        protected override int GetScreenNumber()
        {
            // If meta game is complete in the first node then screen on tlc complete will be 
            // addd at the beginning of shown screens. In this case return the last screen.
            if (progressionModel.CurrentNode == 0 && sagaModel.IsMetaGameComplete)
            {
                if (view.MapScreenOnTLCComplete == MetaSagaMapView.ENUM_MAP_SCREEN.FIRST_PAGE)
                {
                    return view.screens.Count - 1;
                }
                else
                {
                    return 0;
                }
            }

            // Uses the view's levelsPerScreen bounds.
            return view.GetScreenNumber(progressionModel.CurrentNode);
        }
        #endregion

        #region Node position and Timer View
        public override void OnClickNode(NodeSceneView nodeView)
		{
			base.OnClickNode(nodeView);
			// The tooltip is built after the base click handling.
			SetNodeTooltip(nodeView);
		}

		private void SetNodeTooltip(NodeSceneView nodeView)
		{
			var levelName = sagaModel.GetNodeName(nodeView.nodeID);
			Vector3 statusPos = nodeView.statusPos.position;

			string tokenAward = Utility.FormatNumber((ulong)sagaModel.GetAwardForLevel(nodeView.nodeID));
			int collectiblesRequired = sagaModel.GetCollectiblesRequiredForLevel(nodeView.nodeID);
			// Clamped at zero: 10 required with 4 collected gives 6 left; 12 collected gives 0.
			int remainingCollectibles = collectionsModel.GetCollectiblesCount() > collectiblesRequired ? 0 : (collectiblesRequired - collectionsModel.GetCollectiblesCount());


			ENUM_NODE_PROGRESSION_STATUS nodeStatus = progressionModel.GetNodeStatus(nodeView.nodeID);

			switch (nodeStatus)
			{
				case ENUM_NODE_PROGRESSION_STATUS.LOCKED:
					// A locked node other than the current one shows only LOCKED; the locked
					// current node shows its award and how many are left.
					string lockedAwardText = (progressionModel.CurrentNode != nodeView.nodeID) ? "LOCKED" : (tokenAward + " Tokens");
					string lockedRemainingText = (progressionModel.CurrentNode != nodeView.nodeID) ? "" : (remainingCollectibles + " Left");
					showNodeTooltip.Dispatch(new NodeTooltipVO(levelName, lockedRemainingText, lockedAwardText, statusPos));
					break;
				case ENUM_NODE_PROGRESSION_STATUS.UNLOCKED:
				case ENUM_NODE_PROGRESSION_STATUS.INPROGRESS:
					string openAwardText = tokenAward + " Tokens";
					string openRemainingText = remainingCollectibles + " Left";
					showNodeTooltip.Dispatch(new NodeTooltipVO(levelName, openRemainingText, openAwardText, statusPos));
					break;
				case ENUM_NODE_PROGRESSION_STATUS.COMPLETED:
					showNodeTooltip.Dispatch(new NodeTooltipVO(levelName, "", "Reward Collected", statusPos));
					break;
				// Any other status dispatches no tooltip.
				default:
					return;
			}
		}

        private void OnLoadingScreenActive()
        {
            // Hides the map objects while a loading screen is up, and the handler below shows them
            // again.
            view.ToggleSegaMapObjects(false);
        }

        private void OnLoadingScreenInactive()
        {
            view.ToggleSegaMapObjects(true);
        }
        #endregion

        #region Remove Signal Listeners
        public override void Cleanup()
        {
            // An exception is logged and skips the remaining removals, but finally still runs
            // base.Cleanup.
            try
            {
                CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);

                processResult.RemoveListener(ProcessSpinResult);
                showRewardPanel.RemoveListener(ShowRewardDialog);
                playNPCAnimationSignal.RemoveListener(PlayNPCAnimation);
                onTLCCompleteSignal.RemoveListener(ShowMetagameCompletionEffect);
                onLoadingScreenActive.RemoveListener(OnLoadingScreenActive);
                onLoadingScreenInactive.RemoveListener(OnLoadingScreenInactive);

                RemoveTween();
            }
            catch (Exception ex)
            {
                VBLog.LogHandledException(new LogException("[MetaSagaMapMediator]: Cleanup: Error", ex));
            }
            finally
            {
                base.Cleanup();
            }
        }
        #endregion
    }
}
