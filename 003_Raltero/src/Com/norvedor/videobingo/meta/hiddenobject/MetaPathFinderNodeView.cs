/*
 * Renders one path-finder node: UpdateStatus picks the locked, unlocked or completed visuals, the
 * fill level, the optional status text and the optional cross-out animation, then records the
 * status in eCurrentState. Showing UNLOCKED or INPROGRESS also starts a timed completion sequence:
 * after 0.5 s it requests the NPC animation, after another 1 s it spawns a particle and plays a
 * sound, and 1 s later it re-renders as COMPLETED. That final pass dispatches levelCompleteSignal
 * once, guarded by isStateChanged. The node mediator assigns models and services after InitView.
 */
using Spine;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using com.norvedor.videobingo.zenject;
namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaPathFinderNodeView : NodeSceneView
    {
        /// <summary>
        /// When false, locked nodes hide the unlocked view and keep their fill amount, and unlocked
        /// nodes switch to showing only the unlocked view.
        /// </summary>
        public bool NodeProgressionEnabled = true;

        public bool ShowNodeStatus;
        
        public bool ShowLevelStatus;
        public bool ShowStretchLevelStatus;
        /// <summary>
        /// Sets the fill direction: true fills from 0 toward 1 as collectibles grow, false drains
        /// from 1 toward 0.
        /// </summary>
        public bool FillUpwards = true;
        public Text statusText;

        public RectTransform particlePos;

        public Animator crossOutAnim;
        public INodeProgressionModel progressionModel;

        public MetaPathFinderAssets assetManager;
        public MetaPathFinderModel pathFinderModel;
        public CollectionsModel collectionsModel;
        public MetaGameObjectRefs metaGameObjectRefs;

        [HideInInspector]
        public VBAudioController vbAudioController;

        private Image fillImage;
        /// <summary>
        /// Raised only by ChangeState; lets the next COMPLETED render dispatch levelCompleteSignal
        /// once and is cleared before that dispatch.
        /// </summary>
        private bool isStateChanged;

        #region Signals
        public Signal levelCompleteSignal = new Signal();

		public Signal playNPCAnimation = new Signal();
        #endregion Signals

        /// <summary>
        /// Every node view passes this same constant name to CoroutineManager, both to start
        /// coroutines and to remove the manager.
        /// </summary>
        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.hiddenobject.MetaPathFinderNodeView";

        public override bool InitView()
        {
            base.InitView();

            // fillImage comes from unlockedView, so fill updates depend on unlockedView and on
            // this call having run.
            fillImage = unlockedView.GetComponent<Image>();

            return true;
        }

        #region Modify View based on state

        /// <summary>
        /// eCurrentState is written last, so the helpers below still see the previous status while
        /// they run.
        /// </summary>
        public override void UpdateStatus(ENUM_NODE_PROGRESSION_STATUS eStatus)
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

            if (ShowNodeStatus)
                UpdateStatusMessage(eStatus);

            if (ShowLevelStatus)
            {
                UpdateLevelStatus(eStatus);
            }

            eCurrentState = eStatus;
        }

        void UpdateStatusMessage(ENUM_NODE_PROGRESSION_STATUS eStatus)
        {
            int requiredCollectibles = pathFinderModel.GetCollectiblesRequiredForLevel(nodeID);
            int collectedCollectibles = 0;

            // collectedCollectibles holds how many remain: required 10 with 4 collected gives "6
            // Left", and holding more than required leaves it at 0.
            if (collectionsModel.GetCollectiblesCount() <= requiredCollectibles)
                collectedCollectibles = requiredCollectibles - collectionsModel.GetCollectiblesCount();

            switch (eStatus)
            {
                case ENUM_NODE_PROGRESSION_STATUS.LOCKED:
                    // Only the current node shows a remaining count while locked, other locked
                    // nodes read LOCKED; UNLOCKED always shows "0 Left" and INPROGRESS and
                    // COMPLETED show DONE.
                    if (progressionModel.CurrentNode == nodeID)
                        statusText.text = string.Format("{0} Left", collectedCollectibles);
                    else
                        statusText.text = "LOCKED";
                    break;
                case ENUM_NODE_PROGRESSION_STATUS.UNLOCKED:
                    statusText.text = string.Format("{0} Left", 0);
                    break;
                case ENUM_NODE_PROGRESSION_STATUS.INPROGRESS:
                case ENUM_NODE_PROGRESSION_STATUS.COMPLETED:
                    statusText.text = "DONE";
                    break;
                default:
                    break;
            }
        }

        void UpdateLevelStatus(ENUM_NODE_PROGRESSION_STATUS eStatus)
        {
            // With the metagame complete the cross-out is hidden and no animation is played.
            if(pathFinderModel.isMetaGameComplete)
            {
                crossOutAnim.transform.parent.gameObject.SetActive(false);
                return;
            }
            if (!pathFinderModel.isMetaGameComplete && !ShowStretchLevelStatus)
            { 
                var nodeData = pathFinderModel.GetLevelInfo(nodeID);
                if (nodeData != null)
                {
                    // Unless ShowStretchLevelStatus is set, regular nodes always show the
                    // cross-out, and stretch nodes show it only while the current level is itself
                    // a stretch goal.
                    if (!nodeData.isStretchGoal)
                        crossOutAnim.transform.parent.gameObject.SetActive(true);
                    else
                    {
                        var tempData = pathFinderModel.GetLevelInfo(pathFinderModel.currentLevel);
                        crossOutAnim.transform.parent.gameObject.SetActive(tempData.isStretchGoal);
                    }
                }
            }

            // Each Play restarts from normalized time 0 on layer 0: UNLOCKED animates the
            // cross-out, COMPLETED shows it static, and every other status resets it.
            switch (eStatus)
            {
                case ENUM_NODE_PROGRESSION_STATUS.UNLOCKED:
                    crossOutAnim.Play("CrossOut", 0, 0);
                    break;
                case ENUM_NODE_PROGRESSION_STATUS.COMPLETED:
                    crossOutAnim.Play("StaticCross", 0, 0);
                    break;
                default:
                    crossOutAnim.Play("ResetCross", 0, 0);
                    break;
            }
        }

        /// <summary>
        /// Called by the map mediator on spin results and by the completed view's one-time
        /// re-entry; a COMPLETED status dispatches levelCompleteSignal after rendering.
        /// </summary>
        public void UpdateCurrentNodeStatus(ENUM_NODE_PROGRESSION_STATUS eStatus)
        {
            UpdateStatus(eStatus);
            if (eStatus == ENUM_NODE_PROGRESSION_STATUS.COMPLETED)
            {
                levelCompleteSignal.Dispatch();
            }
        }

        /// <summary>
        /// Timing: NPC signal at 0.5 s, particle and sound at 1.5 s, then the COMPLETED re-render
        /// about 1 s later through a separate coroutine.
        /// </summary>
        public IEnumerator PlayCompletionRoutine()
        {
            yield return new WaitForSeconds(0.5f);
            playNPCAnimation.Dispatch();
            yield return new WaitForSeconds(1f);
            ShowCompletionParticleEffect();
            vbAudioController.PlaySound("SFX_PF_LevelComplete", false);
            
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, ChangeState(1f));
        }

        private void ShowCompletionParticleEffect()
        {
            var completeParticlePrefab = assetManager.References.GetPrefabByName("LevelCompleteParticle");
            // A new particle is spawned on every run; this view keeps no reference to it.
            var particle = GameObject.Instantiate(completeParticlePrefab);

            if (particle != null)
            {
                // The final parent is particlePos; scale and position are reset so the particle
                // sits on that anchor at unit scale.
                particle.GetComponent<RectTransform>().SetParent(transform.parent);
                particle.transform.SetParent(particlePos);
                particle.transform.localScale = Vector3.one;
                particle.transform.localPosition = Vector3.zero;
            }
        }

        private IEnumerator ChangeState(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            // The flag is raised before the re-render so UpdateCompletedView takes its one-time
            // dispatch branch.
            isStateChanged = true;
            UpdateStatus(ENUM_NODE_PROGRESSION_STATUS.COMPLETED);
        }

        private void UpdateLockedView()
        {
            if (lockedView != null)
                lockedView.SetActive(true);
            if (completedView != null)
                completedView.SetActive(false);

            if (NodeProgressionEnabled)
            {
                if (unlockedView != null)
                    unlockedView.SetActive(true);

                // For the current node the fill is collected over required: 3 of 10 gives 0.3
                // upwards or 0.7 downwards. Other locked nodes sit at 0 upwards or 1 downwards.
                if (FillUpwards)
                    fillImage.fillAmount = progressionModel.CurrentNode != nodeID ? 0f : (float)collectionsModel.GetCollectiblesCount() / (float)pathFinderModel.GetCollectiblesRequiredForLevel(nodeID);
                else
                    fillImage.fillAmount = progressionModel.CurrentNode != nodeID ? 1f : 1f - (float)collectionsModel.GetCollectiblesCount() / (float)pathFinderModel.GetCollectiblesRequiredForLevel(nodeID);
            }
            else
            {
                if (unlockedView != null)
                    unlockedView.SetActive(false);
            }
        }

        private void UpdateUnlockedView()
        {
            if (NodeProgressionEnabled)
            {
                if (unlockedView != null)
                    unlockedView.SetActive(true);

                if (FillUpwards)
                    fillImage.fillAmount = progressionModel.CurrentNode != nodeID ? 0f : 1f;
                else
                    fillImage.fillAmount = progressionModel.CurrentNode != nodeID ? 1f : 0f;
            }
            else
            {
                if (lockedView != null)
                    lockedView.SetActive(false);
                if (unlockedView != null)
                    unlockedView.SetActive(true);
                if (completedView != null)
                    completedView.SetActive(false);
            }

            // Runs on every UNLOCKED or INPROGRESS render, so each such call hides the
            // back-to-bingo button, disables the help button and starts another completion
            // coroutine.
            metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(false);
			metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;

            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, PlayCompletionRoutine());
        }

        private void UpdateCompletedView(ENUM_NODE_PROGRESSION_STATUS eStatus)
        {
            if (lockedView != null)
                lockedView.SetActive(false);

            if (NodeProgressionEnabled)
            {
                if (unlockedView != null)
                    unlockedView.SetActive(false);
                if (completedView != null)
                    completedView.SetActive(true);
            }
            else
            {
                // This method is reached only for COMPLETED, so here unlockedView is always hidden
                // and completedView shown.
                if (unlockedView != null)
                    unlockedView.SetActive(eStatus == ENUM_NODE_PROGRESSION_STATUS.UNLOCKED);
                if (completedView != null)
                    completedView.SetActive(eStatus == ENUM_NODE_PROGRESSION_STATUS.COMPLETED);
            }

            // Trace from ChangeState with eCurrentState UNLOCKED: the check passes, the flag is
            // cleared, and UpdateCurrentNodeStatus re-renders COMPLETED without entering this
            // branch again, then dispatches levelCompleteSignal once.
            if (isStateChanged && eCurrentState != eStatus)
            {
                isStateChanged = false;
                UpdateCurrentNodeStatus(eStatus);
            }
        }

        public override void Cleanup()
        {
            crossOutAnim = null;
            CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
            base.Cleanup();
        }
    }
    #endregion Modify View based on state
}
