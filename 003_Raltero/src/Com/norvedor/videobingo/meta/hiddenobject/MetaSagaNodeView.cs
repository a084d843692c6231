/*
 * Drives one saga map node's display through locked, unlocked, in-progress and completed states,
 * along with its indexed sub-node views. UpdateStatus picks the view routine for a status, records
 * it as the current state and refreshes the sub-nodes listed in the saga model.
 * UpdateCurrentNodeStatus also arms a one-shot flag, so the current node, when ready, runs a timed
 * completion coroutine. That coroutine plays the marker, NPC walk, audio, completed animation and
 * reward, then re-enters UpdateStatus with COMPLETED. The view raises its own signals for NPC
 * animation, level completion and UI interaction, which its mediator forwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.norvedor.videobingo.zenject;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaSagaNodeView : NodeSceneView
    {
        [Header("Spine anim progression parameters : ")]
        public bool UseSpineAnimProgressState = true;

        public VBAudioController vbAudioController;
        public MetaGameObjectRefs metaGameObjectRefs;
        //animator components
        public SkeletonAnimation MainNodeStateAnim;
        /// <summary>
        /// Looked up by State in ShowMainNodeAnim; a status with no entry plays no animation.
        /// animName may hold a {0} placeholder that is filled with a sub-node number.
        /// </summary>
        public List<SagaAnimStateInfo> MainNodeAnimState;
        [Tooltip("set TRUE to play Main Node SpinAnim after each subNode completes.")]
        public bool PlayAnimAfterSubNodeProgress;
        public GameObject[] particleEffects;
        public Transform[] particleMarkers;
        /// <summary>
        /// Per-step delays for ShowParticle; each index i also selects particleMarkers[i], so
        /// particleMarkers needs at least as many entries.
        /// </summary>
        public float[] spawnParticlesTime;

        [Header("NPC move-to marker : ")]
        public RectTransform NPCMarker;
        public Text TxtTokenReward;
        public Text levelTxt;

        [Header("Sub-node parameters : ")]
        public List<MetaSagaSubNodeView> subNodes = new List<MetaSagaSubNodeView>();
        public bool ShowOnlyActiveSubnodes = true;

        public GameObject InProgressMarker;
        [Tooltip("set TRUE to play Node complete Audio")]
        public bool canPlayNodeCompleteAudio;
        [Tooltip("set TRUE to play Node unlocked Audio")]
        public bool canPlayNodeUnlockedAudio;
        public Transform rewardMarker;
        [HideInInspector]
        public MetaSagaAssetReferences assetReferences;
        public bool canShowTokenAward;
        public Signal<E_NPC_AnimState> playNPCAnimSignal = new Signal<E_NPC_AnimState>();
        public Signal levelCompleteSignal = new Signal();
        public Signal<bool> enableInteractionSignal = new Signal<bool>();
        public INodeProgressionModel progressionModel;
        public MetaSagaModel sagaModel;
        public string nodeCompleteSound;
        public float markerAnimWaitTime;
        public float playCompletedStateAnimWaitTime;
        public float changeStateWaitTime;
        public bool canShowAccumulatedReward;

        /// <summary>
        /// Set only by UpdateCurrentNodeStatus and consumed by UpdateUnlockedView, so the unlock
        /// sequence starts at most once per such call rather than on every plain UpdateStatus
        /// refresh.
        /// </summary>
        bool updateCurNodeProgress { get; set; }
        /// <summary>
        /// Set by PlayNodeCompletionRoutine just before its final UpdateStatus(COMPLETED), letting
        /// UpdateCompletedView re-run the full current-node update once.
        /// </summary>
        bool isStateChanged;
        Animation markerAnim;
        
        /// <summary>
        /// Key for CoroutineManager: StartNodeUnlock runs its coroutine under this name, and
        /// Cleanup removes the manager by the same name.
        /// </summary>
        const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.hiddenobject.MetaSagaNodeView";
        
        public override bool InitView()
        {
            base.InitView();
            if (InProgressMarker != null)
            {
                // markerAnim stays null when there is no marker, and every later use checks for
                // that.
                markerAnim = InProgressMarker.GetComponent<Animation>();
            }

            if (levelTxt != null)
            {
                // For example, nodeID 5 shows "Level 5".
                levelTxt.text = string.Format("Level {0}", nodeID);
            }

            return true;
        }

        public MetaSagaSubNodeView this[int index]
        {
            // Sub-node IDs are 1-based: ID 1 maps to subNodes[0], and ID 3 maps to subNodes[2].
            get { return subNodes[index - 1]; }
        }

        public void UpdateCurrentNodeStatus(ENUM_NODE_PROGRESSION_STATUS eStatus)
        {
            // Arming the flag before UpdateStatus lets UpdateUnlockedView start the unlock
            // sequence on this pass.
            updateCurNodeProgress = true;
            UpdateStatus(eStatus);

            if (eStatus == ENUM_NODE_PROGRESSION_STATUS.UNLOCKED)
            {
                if (canPlayNodeUnlockedAudio)
                {
                    vbAudioController.PlaySound("SFX_Saga_Node_Unlocked", false);
                }
            }
            else if (eStatus == ENUM_NODE_PROGRESSION_STATUS.COMPLETED)
            {
                // The mediator turns this into a delayed node-completion notice.
                levelCompleteSignal.Dispatch();
            }

            UpdateCurrentSubNodeStatus();
        }

        public void UpdateCurrentSubNodeStatus()
        {
            // Once the model reports all sub-nodes complete, no current sub-node is updated;
            // otherwise currentSubLevel.id is used as the 1-based indexer ID.
            if (subNodes != null &&
                !sagaModel.IsSubNodesComplete)
            {
                int subLevelId = sagaModel.currentSubLevel.id;
                this[subLevelId].UpdateCurrentSubNodeStatus(sagaModel.GetCurrentSubNodeStatus(subLevelId));
            }
        }

        public override void UpdateStatus(ENUM_NODE_PROGRESSION_STATUS eStatus)
        {
            switch (eStatus)
            {
                case ENUM_NODE_PROGRESSION_STATUS.LOCKED:
                    {
                        UpdateLockedView();
                    }
                    break;
                case ENUM_NODE_PROGRESSION_STATUS.UNLOCKED:
                    UpdateUnlockedView();
                    break;
                case ENUM_NODE_PROGRESSION_STATUS.COMPLETED:
                    {
                        UpdateCompletedView (eStatus);
                    }
                    break;
                case ENUM_NODE_PROGRESSION_STATUS.INPROGRESS:
                    {
                        UpdateUnlockedView();
                    }
                    break;
            }

            // Recorded after the switch, so UpdateCompletedView still sees the previous state in
            // eCurrentState; that difference is what triggers its one extra full update.
            eCurrentState = eStatus;

            UpdateSubNodeStatus();
        }

        public void UpdateSubNodeStatus()
        {
            if (subNodes != null)
            {
                // Keys of subLevelStatus are the 1-based sub-node IDs. Each entry's state comes
                // from GetCurrentSubNodeStatus, and ShowOnlyActiveSubnodes is passed through to
                // every sub-node.
                foreach (KeyValuePair<int, string> level in sagaModel.subLevelStatus)
                {
                    this[level.Key].ChangeSubNodeState(ShowOnlyActiveSubnodes, sagaModel.GetCurrentSubNodeStatus(level.Key));
                }
            }
        }

        protected override void SetImageState(ENUM_NODE_PROGRESSION_STATUS status)
        {
            base.SetImageState(status);

            // The reward text uses the progression model's current node, not this view's nodeID.
            // Example with accumulated rewards: level awards of 300 plus this level's award of 50
            // shows the formatted 350.
            if (status == ENUM_NODE_PROGRESSION_STATUS.UNLOCKED || status == ENUM_NODE_PROGRESSION_STATUS.INPROGRESS)
            {
                if (TxtTokenReward != null)
                {
                    if (canShowAccumulatedReward)
                    {
                        TxtTokenReward.text = Utility.FormatNumber((ulong)sagaModel.GetLevelAwards (progressionModel.CurrentNode) + (ulong)sagaModel.GetAwardForLevel (progressionModel.CurrentNode));
                    }
                    else
                    {
                        TxtTokenReward.text = Utility.FormatNumber((ulong)sagaModel.GetAwardForLevel(progressionModel.CurrentNode));
                    }
                }

                if (markerAnim != null)
                {
                    // Hides the in-progress marker; PlayNodeCompletionRoutine turns it back on
                    // when completion starts.
                    markerAnim.gameObject.SetActive(false);
                }
            }
        }

        private void UpdateLockedView()
        {
            // A locked status on the current node is still shown as in progress, and a SINGLE_NPC
            // saga plays the idle NPC animation; other nodes show locked.
            if (progressionModel.CurrentNode != nodeID)
            {
                DisplayStateChange(ENUM_NODE_PROGRESSION_STATUS.LOCKED);
            }
            else
            {
                DisplayStateChange(ENUM_NODE_PROGRESSION_STATUS.INPROGRESS);

				if (sagaModel.NPCAnimType == SAGA_NPC_ANIM_TYPE.SINGLE_NPC)
                {
                    playNPCAnimSignal.Dispatch(E_NPC_AnimState.Idle);
                }
            }

        }

        private void UpdateCompletedView(ENUM_NODE_PROGRESSION_STATUS eStatus)
        {
            if (UseSpineAnimProgressState)
            {
                if (MainNodeStateAnim != null)
                {
                    // Without per-sub-node animation, the Spine object is simply hidden for a
                    // completed node; with it, the COMPLETED entry of MainNodeAnimState is played.
                    if (!PlayAnimAfterSubNodeProgress)
                    {
                        MainNodeStateAnim.gameObject.SetActive(false);
                    }
                    else
                    {
                        DisplayStateChange(eStatus);
                    }
                }
            }
            else
            {
                SetImageState(eStatus);
            }

            // Trace: the coroutine sets isStateChanged and calls UpdateStatus(COMPLETED) while
            // eCurrentState is still, say, INPROGRESS. The flag is cleared and
            // UpdateCurrentNodeStatus(COMPLETED) runs. Its nested UpdateStatus finds the flag
            // false and goes no deeper, and levelCompleteSignal then fires once.
            if (isStateChanged)
            {
                if (eCurrentState != eStatus)
                {
                    isStateChanged = false;
                    UpdateCurrentNodeStatus(eStatus);
                }
            }
        }

        private void UpdateUnlockedView()
        {
            // Non-current nodes with an unlocked status display the locked look.
            if (progressionModel.CurrentNode != nodeID)
            {
                DisplayStateChange(ENUM_NODE_PROGRESSION_STATUS.LOCKED);
            }
            else
            {
                if (updateCurNodeProgress)
                {
                    updateCurNodeProgress = false;

                    DisplayStateChange(ENUM_NODE_PROGRESSION_STATUS.INPROGRESS);

                    // With no current sub-level, completion starts at once. With sub-levels, it
                    // starts only for SINGLE_NPC or FLY_FOR_SUB_NODE_ONLY, and only once all
                    // sub-nodes are complete.
                    if (sagaModel.currentSubLevel == null)
                    {
                        StartNodeUnlock();
                    }
                    else
                    {
                        if (sagaModel.NPCAnimType == SAGA_NPC_ANIM_TYPE.SINGLE_NPC)
                        {
                            if (sagaModel.IsSubNodesComplete)
                            {
                                StartNodeUnlock();
                            }
                        }
                        else if (sagaModel.NPCAnimType == SAGA_NPC_ANIM_TYPE.FLY_FOR_SUB_NODE_ONLY)
                        {
                            if (sagaModel.IsSubNodesComplete)
                            {
                                StartNodeUnlock();
                            }
                        }
                    }
                }
            }
        }

        void StartNodeUnlock()
        {
            // Blocks the back and help buttons and asks the mediator to disable UI interaction
            // while the completion sequence plays.
            metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(false);
            metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;
            enableInteractionSignal.Dispatch(false);
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, PlayNodeCompletionRoutine());
        }

        /// <summary>
        /// The delay before the final UpdateStatus is markerAnimWaitTime (only when a marker
        /// exists) plus playCompletedStateAnimWaitTime plus changeStateWaitTime; for example, 0.5 +
        /// 1 + 2 gives 3.5 seconds.
        /// </summary>
        IEnumerator PlayNodeCompletionRoutine()
        {
            if (markerAnim != null)
            {
                markerAnim.gameObject.SetActive(true);
                yield return new WaitForSeconds(markerAnimWaitTime);
            }

			if (sagaModel.NPCAnimType == SAGA_NPC_ANIM_TYPE.SINGLE_NPC)
            {
                playNPCAnimSignal.Dispatch(E_NPC_AnimState.Walk_To_Node);
            }

            ShowMarkerAnim(false);

            yield return new WaitForSeconds(playCompletedStateAnimWaitTime);

            if (canPlayNodeCompleteAudio)
            {
                if (!string.IsNullOrEmpty(nodeCompleteSound))
                {
                    vbAudioController.PlaySound(nodeCompleteSound, false);
                }
                else
                {
                    vbAudioController.PlaySound("SFX_Saga_NodeComplete", false);
                }
            }

           

            DisplayStateChange(ENUM_NODE_PROGRESSION_STATUS.COMPLETED);

            if (canShowTokenAward)
            {
                UpdateNodeReward();
            }

            yield return new WaitForSeconds(changeStateWaitTime);
            
            // Must be set before UpdateStatus so UpdateCompletedView performs the follow-up
            // current-node update.
            isStateChanged = true;

            UpdateStatus(ENUM_NODE_PROGRESSION_STATUS.COMPLETED);
        }

        private void DisplayStateChange(ENUM_NODE_PROGRESSION_STATUS status)
        {
            // Image mode sets the sprite state and still tries an animation; Spine mode only
            // animates.
            if (!UseSpineAnimProgressState)
            {
                SetImageState(status);
                ShowMainNodeAnim(status);
            }
            else
            {
                ShowMainNodeAnim(status);
            }
        }

        public void ShowMainNodeAnim(ENUM_NODE_PROGRESSION_STATUS status, int animID = -1)
        {
            SagaAnimStateInfo animInfo = MainNodeAnimState.Find(x => x.State == status);
            if (animInfo != null)
            {
                string animToPlay = animInfo.animName;

                // Only unlocked and in-progress states take a sub-node number. An explicit animID
                // wins; otherwise the model's completed sub-node ID is used. Both are shifted by
                // one, so animID 2 fills {0} with 3.
                if (PlayAnimAfterSubNodeProgress && subNodes != null)
                {
                    if (status == ENUM_NODE_PROGRESSION_STATUS.UNLOCKED || status == ENUM_NODE_PROGRESSION_STATUS.INPROGRESS)
                    {
                        if (animID != -1)
                        { 
                            animToPlay = String.Format(animInfo.animName, animID + 1);
                        }
                        else
                        {
                            animToPlay = String.Format(animInfo.animName, sagaModel.GetCompletedSubNodeID() + 1);
                        }
                    }
                }

                PlayMainNodeAnim(animToPlay, animInfo.isLoop, true);
                if (animInfo.canShowParticleEffect)
                {
                    StartCoroutine(ShowParticle());
                }

            }
        }

        private void PlayMainNodeAnim(string anim, bool loop = false, bool showParticleEffect = false)
        {
            // Plays on track 0 only if the skeleton has an animation with that name; an unknown
            // name leaves the current animation running.
            if (MainNodeStateAnim != null && MainNodeStateAnim.state.Data.SkeletonData.FindAnimation(anim) != null)
            {
                MainNodeStateAnim.state.SetAnimation(0, anim, loop);
            }
        }

        IEnumerator ShowParticle()
        {
            // Delays accumulate: times {0.5, 1} spawn particles at 0.5 s and 1.5 s.
            for (int i = 0; i < spawnParticlesTime.Length; i++)
            {
                yield return new WaitForSeconds(spawnParticlesTime[i]);
                SpawnParticle(i);
            }
        }

        void SpawnParticle(int index)
        {
            for (int i = 0; i < particleEffects.Length; i++)
            {
                // Every prefab is instantiated at each step and parented under
                // particleMarkers[index], keeping its local position at the origin.
                GameObject pePrefab = GameObject.Instantiate(particleEffects[i].gameObject, new Vector3(0,0,0), Quaternion.identity);
                pePrefab.transform.SetParent(particleMarkers[index],false);
            }
        }

        private void ShowMarkerAnim(bool show)
        {
            if (markerAnim != null)
            {
                markerAnim.Play((show) ? "NodePopIn" : "NodePopOut");
            }
        }

        void UpdateNodeReward()
        {
            // Floats the current level award, prefixed with "+", only when the result paid out;
            // the canvas is set to the "UI" sorting layer at order 4 to fix its draw order.
            if (sagaModel.resultVO.totalPayout > 0)
            {
                string val = "+" + sagaModel.resultVO.newSessionState.minigameSpinParams.currentLevel.award.ToString();
                GameObject rewardObj = CoinAnimator.ShowCoinFloatEffect(assetReferences.GetPrefabByName("PfSubNodeReward"), rewardMarker, val, null, 2f);
                rewardObj.GetComponent<Canvas>().sortingLayerName = "UI";
                rewardObj.GetComponent<Canvas>().sortingOrder = 4;
            }
        }

        public override void Cleanup()
        {
            try
            {
                // Releases the marker reference and the named coroutine manager, then forces
                // garbage collection and unloads unused assets; errors are logged, and base
                // cleanup always runs in finally.
                markerAnim = null;
                CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
                GC.Collect();
                Resources.UnloadUnusedAssets();
            }
            catch (Exception innerException)
            {
                VBLog.LogHandledException(new LogException("[MetaSagaNodeView]: Cleanup: Error", innerException));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
