/*
 * Drives one sub-node of a saga node on the map. It picks the image state from the node and
 * sub-level the models report as current, and plays a completion sequence when the current
 * sub-node advances. UpdateCurrentSubNodeStatus sets a one-shot flag and calls UpdateStatus. An
 * unlocked or in-progress status then starts a coroutine that disables input, plays marker, NPC,
 * camera, audio, Spine and particle effects in turn, signals the main node, and finally calls
 * UpdateStatus with COMPLETED. That call, with isStateChanged set, re-enters
 * UpdateCurrentSubNodeStatus, which dispatches subLevelCompleteSignal and stores SubNodeID on the
 * saga model.
 */
using System;
using System.Collections;
using com.norvedor.videobingo.zenject;
using com.norvedor.videobingo.rituals;
using Spine;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using AnimationState = Spine.AnimationState;
using Animation = UnityEngine.Animation;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaSagaSubNodeView : NodeSceneView
    {
        /// <summary>
        /// Receives false when the completion sequence starts. This class never dispatches true.
        /// </summary>
        public Signal<bool>                             enableInteractionSignal = new Signal<bool>(); 
        public Signal                                   subLevelCompleteSignal  = new Signal();
        public Signal<E_NPC_AnimState>                  playNPCAnimSignal       = new Signal<E_NPC_AnimState>();
        public Signal<ENUM_NODE_PROGRESSION_STATUS>     showMainNodeAnimSignal=new Signal<ENUM_NODE_PROGRESSION_STATUS>();
        
      

        public int            SubNodeID;
        public Text           TxtCollectibles;
        public MetaSagaModel  sagaModel;
        public INodeProgressionModel progressionModel;
        public CollectionsModel       collectionModel;

        [HideInInspector] public MetaSagaAssetReferences assetReferences;
        [HideInInspector] public VBAudioController       vbAudioController;

        public MetaGameObjectRefs metaGameObjectRefs;
        public SkeletonAnimation  subNodeStateAnim;
        /// <summary>
        /// Every prefab in this array is spawned at each particle marker.
        /// </summary>
        public GameObject[]       particleEffects;

        public GameObject InProgressMarker;

        [Tooltip("set TRUE to play Sub Node Anim after subNode complete.")]
        public  bool   canShowAnimation;
        [Tooltip("set TRUE to play Sub Node complete Audio ")]
        public  bool canPlaySubNodeCompleteAudio;
        public string animName;

        public Transform[] particleMarkers;
        public bool        canShowParticleEffect;
        /// <summary>
        /// Entry i is the wait before spawning at particleMarkers[i], so this array must not be
        /// longer than particleMarkers.
        /// </summary>
        public float[]     spawnParticlesTime;

        public Transform rewardMarker;
        public bool      canShowTokenAward;
        
        [Tooltip("set TRUE to play camera animation.")]
        public  bool     canShowCameraAnimation;
        public  Image    cameraFlash;
        public  Image    photoFrame;
        
        [Tooltip("set TRUE to show transistion between locked image and unlocked image")]
        public bool      canShowTranstion;
        public Image     completeState;
        public GameObject inprogessObject;
        public bool      hideInProgressObject;

        public float changeStateWaitTime;
        public float markerAnimWaitTime;
      
        public  bool    canPlaySubNodeLockedAudio;
        /// <summary>
        /// Set when the completion coroutine ends and cleared by UpdateCompletedView, so the
        /// completion signal fires only once per sequence.
        /// </summary>
        private bool    isStateChanged;
        private Animation markerAnim;

        /// <summary>
        /// Key for the coroutine manager that runs the completion sequence. Cleanup removes the
        /// manager under this same name.
        /// </summary>
        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.hiddenobject.MetaSagaSubNodeView";

        /// <summary>
        /// One-shot flag. UpdateCurrentSubNodeStatus sets it and UpdateUnlockedView consumes it, so
        /// only an explicit status update starts the completion coroutine, not a redraw through
        /// ChangeSubNodeState.
        /// </summary>
        private bool updateCurSubNodeProgress { get; set; }

        /// <summary>
        /// The waits are cached and reused across runs. The six-second wait covers the NPC
        /// drop-gift animation.
        /// </summary>
        private WaitForSeconds dropGiftwaitTime            = new WaitForSeconds(6f);
        private WaitForSeconds playNPCAnimWaitTime         = new WaitForSeconds(1f);
        private WaitForSeconds playCompletedStateAnimWaitTime = new WaitForSeconds (1f);

        public override bool InitView()
        {
            base.InitView();
            lockedView.SetActive(false);
            if (InProgressMarker != null)
            {
                // The search includes inactive children. markerAnim can stay null here, and the
                // marker pop-in and pop-out are skipped when it is.
                markerAnim = InProgressMarker.GetComponentInChildren<Animation>(true);
            }

            return true;
        }

        public void UpdateCurrentSubNodeStatus(ENUM_NODE_PROGRESSION_STATUS eStatus)
        {
            updateCurSubNodeProgress = true;
            UpdateStatus(eStatus);

            // COMPLETED notifies listeners and records this sub-node as the completed one. LOCKED
            // plays the unlock sound only for the current sub-level of the current node.
            switch (eStatus)
            {
                case ENUM_NODE_PROGRESSION_STATUS.COMPLETED:
                    subLevelCompleteSignal.Dispatch();
                    sagaModel.subNodeCompleteID=SubNodeID;
                break;
                case ENUM_NODE_PROGRESSION_STATUS.LOCKED:
                    if (canPlaySubNodeLockedAudio && progressionModel.CurrentNode == nodeID && SubNodeID == sagaModel.currentSubLevel.id)
                    {
                     vbAudioController.PlaySound("SFX_Saga_Subnode_Unlocked");
                    }
                break;
            }
        }

        public void ShowSubNode(bool show)
        {
            gameObject.SetActive(show);
        }

        public void ChangeSubNodeState(bool showOnlyActiveSubnodes, ENUM_NODE_PROGRESSION_STATUS eStatus)
        {
            // With showOnlyActiveSubnodes set, only sub-nodes of the current node stay visible;
            // otherwise every sub-node is shown.
            ShowSubNode(showOnlyActiveSubnodes ? nodeID == progressionModel.CurrentNode : true);

            // When the current node is 0 and the meta game is complete, the full view marks every
            // sub-node completed and the active-only view changes nothing.
            if (progressionModel.CurrentNode == 0 && sagaModel.IsMetaGameComplete)
            {
                if (!showOnlyActiveSubnodes)
                {
                    UpdateStatus(ENUM_NODE_PROGRESSION_STATUS.COMPLETED);
                    return;
                }

                return;
            }

            // Sub-nodes of the current node take the passed status. Others follow the saga model's
            // status for their node. For example, with CurrentNode 3, node 2 marked COMPLETED
            // draws completed, node 4 marked LOCKED draws locked, and any other combination is
            // left as drawn.
            if (nodeID == progressionModel.CurrentNode)
            {
                UpdateStatus(eStatus);
                return;
            }

            if (!showOnlyActiveSubnodes)
            {
                if (nodeID < progressionModel.CurrentNode && sagaModel.GetNodeStatus(nodeID) == ENUM_NODE_PROGRESSION_STATUS.COMPLETED)
                {
                    UpdateStatus(ENUM_NODE_PROGRESSION_STATUS.COMPLETED);
                    return;
                }

                if (nodeID > progressionModel.CurrentNode &&  sagaModel.GetNodeStatus(nodeID) == ENUM_NODE_PROGRESSION_STATUS.LOCKED)
                {
                    UpdateStatus(ENUM_NODE_PROGRESSION_STATUS.LOCKED);
                }
            }
        }

        public override void UpdateStatus(ENUM_NODE_PROGRESSION_STATUS eStatus)
        {
            // Any sub-node that is not the current sub-level shows the locked image unless the
            // status is COMPLETED. For example, with current sub-level 2, sub-node 3 with
            // INPROGRESS is drawn locked.
            if (eStatus != ENUM_NODE_PROGRESSION_STATUS.COMPLETED && SubNodeID != sagaModel.currentSubLevel.id)
            {
                SetImageState(ENUM_NODE_PROGRESSION_STATUS.LOCKED);
            }
            else
            {
                switch (eStatus)
                {
                    case ENUM_NODE_PROGRESSION_STATUS.LOCKED:
                        UpdateLockedView();
                        break;

                    case ENUM_NODE_PROGRESSION_STATUS.UNLOCKED:
                    case ENUM_NODE_PROGRESSION_STATUS.INPROGRESS:
                        UpdateUnlockedView();
                        break;

                    case ENUM_NODE_PROGRESSION_STATUS.COMPLETED:
                        UpdateCompletedView(eStatus);
                        break;
                }
            }

            // Written after drawing, so UpdateCompletedView can still compare against the previous
            // state.
            eCurrentState = eStatus;
        }

        private void UpdateLockedView()
        {
            // A locked status on the current node is drawn as in progress.
            if (progressionModel.CurrentNode != nodeID)
            {
                SetImageState(ENUM_NODE_PROGRESSION_STATUS.LOCKED);
            }
            else
            {
                SetImageState(ENUM_NODE_PROGRESSION_STATUS.INPROGRESS);
            }
        }

        private void UpdateCompletedView(ENUM_NODE_PROGRESSION_STATUS eStatus)
        {
            SetImageState(eStatus);

            // Only after the coroutine has set isStateChanged, and only on a real state change,
            // does this re-enter UpdateCurrentSubNodeStatus to fire the completion signal.
            // Clearing the flag first stops the nested UpdateStatus call from recursing again.
            if (isStateChanged && eCurrentState != eStatus)
            {
                isStateChanged = false;
                UpdateCurrentSubNodeStatus(eStatus);
            }
        }

        private void UpdateUnlockedView()
        {
            // Runs once per UpdateCurrentSubNodeStatus call, so repaints with UNLOCKED or
            // INPROGRESS do not restart the sequence.
            if(updateCurSubNodeProgress)
            {
                updateCurSubNodeProgress = false;

                SetImageState(ENUM_NODE_PROGRESSION_STATUS.INPROGRESS);
                metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive (false);
                metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;
                enableInteractionSignal.Dispatch (false);
                CoroutineManager.StartCoroutine (COROUTINES_MANAGER_NAME, PlaySubNodeCompletionRoutine());
            }
        }

        private IEnumerator PlaySubNodeCompletionRoutine()
        {
            // In fly-for-sub-node mode the NPC drop-gift animation plays, and the marker pops in
            // later, staggered by id: id 1 at 4 s, id 3 at 4 + 0.5 × 2 = 5 s. Otherwise the marker
            // pops in at once and the routine waits markerAnimWaitTime.
            if (sagaModel.NPCAnimType == SAGA_NPC_ANIM_TYPE.FLY_FOR_SUB_NODE_ONLY)
            {
                sagaModel.SubNodeCompleteForNodeAnim = SubNodeID;
                
                LeanTween.delayedCall (4f + (0.5f * (SubNodeID - 1)), () =>
                {
                    ShowMarkerAnim (true);
                });
                
                playNPCAnimSignal.Dispatch(E_NPC_AnimState.Move_To_Drop_Gift);
                // Displays NPC Gold drop Animation
                yield return dropGiftwaitTime;
            }
            else
            {
                ShowMarkerAnim(true);
                yield return new WaitForSeconds(markerAnimWaitTime);
            }

            // The pop-out and its one-second wait happen only when a marker animation exists.
            if (markerAnim != null)
            {
                ShowMarkerAnim(false);
                yield return playNPCAnimWaitTime;
            }

            if (hideInProgressObject)
            {
                inprogessObject.SetActive(false);
            }

            // Fades the completed image from transparent to opaque over 0.25 s, waiting the same
            // length of time.
            if (canShowTranstion)
            {
                LeanTween.value(completeState.gameObject, 0, 1, 0.25f)
                         .setOnUpdate(OnUpdateCompleteStateAlphaValue);
                yield return new WaitForSeconds(0.25f);
            }

            if (canShowCameraAnimation)
            {
                // Play Camera Animation
                vbAudioController.PlaySound("SFX_Camera_Click");
                ShowCameraEffect();
                // 1.65 s matches the photo frame chain in ShowCameraEffect: 0.14 delay + 0.01 +
                // 0.25 + 0.25 + 0.5 delay + 0.25 + 0.25.
                yield return  new WaitForSeconds(1.65f);
            }

            if (canPlaySubNodeCompleteAudio)
            {
                vbAudioController.PlaySound("SFX_Saga_Subnode_Complete");
            }

            SetImageState(ENUM_NODE_PROGRESSION_STATUS.COMPLETED);
            
            // Show Sub Node Anim
            if (canShowAnimation)
            {
                PlaySubNodeAnim(animName);
                if (canShowParticleEffect)
                {
                    // Show Particle FX
                    for (int i = 0; i < spawnParticlesTime.Length; i++)
                    {
                        // Each wait counts from the previous spawn, so the times add up: {0.5,
                        // 0.5} spawns at 0.5 s and 1 s.
                        yield return new WaitForSeconds(spawnParticlesTime[i]);
                        SpawnParticle(i);
                    }
                }
            }

            // Sub Node Reward animation
            if (canShowTokenAward)
            {
                ShowSubNodeReward();
                yield return playCompletedStateAnimWaitTime;
            }

            // Signals the main node with the current node status before the final wait and the
            // switch to COMPLETED.
            showMainNodeAnimSignal.Dispatch(progressionModel.CurrentNodeStatus);

            yield return new WaitForSeconds(changeStateWaitTime);
            // Setting the flag before UpdateStatus lets UpdateCompletedView fire the completion
            // signal.
            isStateChanged = true;
            UpdateStatus(ENUM_NODE_PROGRESSION_STATUS.COMPLETED);
        }

        protected override void SetImageState(ENUM_NODE_PROGRESSION_STATUS status)
        {
            base.SetImageState(status);
            // The collectible counter is refreshed only for unlocked or in-progress images.
            if (status == ENUM_NODE_PROGRESSION_STATUS.UNLOCKED || status == ENUM_NODE_PROGRESSION_STATUS.INPROGRESS)
            {
                UpdateSubNodeInfo(status);
            }
        }

        private void UpdateSubNodeInfo(ENUM_NODE_PROGRESSION_STATUS status)
        {
            var streakStatus = sagaModel.GetCurrentSubNodeStatus(SubNodeID);
            var req          = sagaModel.currentSubLevel.collectiblesRequired;
            // If the model reports this sub-node unlocked or in progress, the counter shows
            // required over required, e.g. 5/5. Otherwise it shows the collection model's count
            // over the current sub-level's requirement.
            var curItems     = (streakStatus == ENUM_NODE_PROGRESSION_STATUS.UNLOCKED || streakStatus == ENUM_NODE_PROGRESSION_STATUS.INPROGRESS) ? req : collectionModel.GetCollectiblesCount();

            if (streakStatus == ENUM_NODE_PROGRESSION_STATUS.UNLOCKED || streakStatus == ENUM_NODE_PROGRESSION_STATUS.INPROGRESS)
            {
                if (markerAnim != null)
                {
                    // Collapses the marker to 1% scale in x and y.
                    markerAnim.transform.localScale= new Vector3 (0.01f, 0.01f, 1f);
                }
            }
            
            if (TxtCollectibles != null)
            {
                TxtCollectibles.text = string.Format("{0}/{1}", curItems, req);
            }
        }

        private void ShowMarkerAnim(bool show)
        {
            if (show)
            {
                vbAudioController.PlaySound("SFX_Saga_Subnode_Unlocked");
            }
            
            // With camera animation on, the marker is only ever popped in, and a pop-out request
            // leaves it as it is.
            if (canShowCameraAnimation)
            {
                if (markerAnim != null)
                {
                    if (show)
                    {
                        markerAnim.Play ("NodePopIn");
                    }
                    
                    return;
                }
            }

            if (markerAnim != null)
            {
                markerAnim.Play(show ? "NodePopIn":"NodePopOut");
            }
        }

        private void ShowCameraEffect()
        {
            // The flash grows to 1.5, then 2, then collapses to 0 over 0.4 s. Meanwhile the photo
            // frame pulses, fades out from 1.4 s, and has its colour reset to opaque at the end.
            LeanTween.scale(cameraFlash.gameObject, new Vector3(1.5f, 1.5f, 1.5f), 0.15f).setOnComplete(()
                => {
                LeanTween.scale(cameraFlash.gameObject, new Vector3(2f, 2f, 2f), 0.15f).setOnComplete(() =>
                {
                    LeanTween.scale(cameraFlash.gameObject, new Vector3(0f, 0f, 0f), 0.1f);
                });
            });

            LeanTween.scale(photoFrame.gameObject, new Vector3(1f, 1f, 1f), 0.01f)
                     .setDelay(0.14f)
                     .setOnComplete(() =>
                     {
                         LeanTween.scale(photoFrame.gameObject,
                                         new Vector3(1.25f, 1.25f, 1.25f), 0.25f)
                                  .setOnComplete(() =>
                                   {
                                       LeanTween.scale(photoFrame.gameObject,
                                                       new Vector3(1, 1, 1),
                                                       0.25f).setOnComplete(() =>
                                        {
                                            LeanTween.scale(photoFrame.gameObject,
                                                            new Vector3(1.25f, 1.25f, 1.25f),
                                                            0.25f)
                                                     .setDelay(0.5f)
                                                     .setOnComplete(() =>
                                                      {
                                                          LeanTween.scale(photoFrame.gameObject,
                                                                          new Vector3(0, 0, 0),
                                                                          0.25f);
                                                      });
                                        });
                                   });
                     });
            
            LeanTween.value(photoFrame.gameObject, 1, 0, 0.25f)
                     .setDelay(1.4f).setOnUpdate(OnUpdatePhotoFrameAlphaValue).setOnComplete(()=>
             {
                 photoFrame.color = new Color (1, 1, 1, 1);
             });
        }

        private void OnUpdatePhotoFrameAlphaValue(float val)
        {
            photoFrame.color = new Color(1, 1, 1, val);
        }

        private void OnUpdateCompleteStateAlphaValue(float val)
        {
            completeState.color = new Color (1, 1, 1, val);
        }

        private void PlaySubNodeAnim(string anim, bool loop = false)
        {
            if (subNodeStateAnim != null)
            {
                // Unknown animation names are ignored. Clearing the tracks leaves only this
                // animation playing on track 0.
                if (subNodeStateAnim.state.Data.SkeletonData.FindAnimation(anim) != null)
                {
                    subNodeStateAnim.state.ClearTracks();
                    subNodeStateAnim.state.SetAnimation(0, anim, loop);
                    subNodeStateAnim.state.GetCurrent(0).Complete += OnSpineAnimationComplete;
                }
            }
        }
        
        private void OnSpineAnimationComplete(AnimationState state, int trackIndex, int loopCount)
        {
            // The handler detaches itself after the first completion.
            subNodeStateAnim.state.GetCurrent(0).Complete -= OnSpineAnimationComplete;
        }

        private void SpawnParticle(int index)
        {
            for (int i = 0; i < particleEffects.Length; i++)
            {
                // Spawned at the world origin, then parented with worldPositionStays false, so
                // each particle ends up at the marker's local origin.
                var particle = Instantiate(particleEffects[i].gameObject, new Vector3(0, 0, 0), Quaternion.identity);
                particle.transform.SetParent(particleMarkers[index], false);
            }
        }

        private void ShowSubNodeReward()
        {
            // A zero or negative award shows no effect and plays no sound.
            if (sagaModel.currentSubLevel.award <= 0) return;

            vbAudioController.PlaySound("SFX_Coin_Reward");
            var data  = "+" + sagaModel.currentSubLevel.award;
            var effect= CoinAnimator.ShowCoinFloatEffect(assetReferences.GetPrefabByName("PfSubNodeReward"), rewardMarker, data, null, 2f);
            // Puts the floating reward text on the UI sorting layer at order 4.
            effect.GetComponent<Canvas>().sortingLayerName = "UI";
            effect.GetComponent<Canvas>().sortingOrder=4;
        }

        public override void Cleanup()
        {
            // Errors during cleanup are logged as handled, and base cleanup runs in every case
            // through finally.
            try
            {
                markerAnim = null;
                CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[MetaSagaSubNodeView]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }

    /// <summary>
    /// Serializable pairing of a progression state with a Spine animation name, a loop flag and a
    /// particle switch.
    /// </summary>
    [Serializable]
    public class SagaAnimStateInfo
    {
        public ENUM_NODE_PROGRESSION_STATUS State;
        public string                       animName;
        public bool                         isLoop;
        public bool                         canShowParticleEffect;
    }
}
