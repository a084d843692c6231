/*
 * Renders one node of the meta map: lock and in-progress icons, a firefly spine effect for the
 * active node, and two decorative option objects shown once the level is complete. InitView
 * fetches the fireflies from the map's reference cache, hides both options and hides the effect.
 * UpdateStatus shows the effect when the node is active. Completion plays a particle, waits one
 * second, switches to the completed status, and after another second applies the chosen option.
 * The mediator must assign progressionModel and assetManager first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaProgressionNodeView : NodeSceneView
    {


        public GameObject option1;
        public GameObject option2;
        public GameObject _LockIcon;
        public GameObject _CurProgressIcon;

        /// <summary>
        /// When false, showing an option also hides the locked, unlocked and completed views, so
        /// the option replaces them; when true, the option is shown alongside them.
        /// </summary>
        public bool _AddOnOption = true;

        public RectTransform rectTransform;
       
        public RectTransform inProgressFxRef;
        public Transform completionFxRef;

        public SkeletonAnimation fireFlies;

        public INodeProgressionModel progressionModel;
        public MetaHiddenObjectAssets assetManager;
        private GameObject completionParticle;

        public override bool InitView()
        {
            base.InitView();
            // The node must sit two levels below the MetaProgressionMapView in the hierarchy.
            MetaProgressionMapView parent = transform.parent.parent.GetComponent<MetaProgressionMapView>();
            rectTransform = GetComponent<RectTransform>();

            // Every node in a map asks its shared cache for the same name, so all nodes get one
            // fireflies instance, and ShowInProgressFx moves it onto whichever node calls it last.
            fireFlies = parent.referenceCache.GetSpineAnimByName("InProgress-FX");

            option1.SetActive(false);
            option2.SetActive(false);

            // The effect's renderer goes on the "UI" sorting layer at order 1 so it draws with the
            // map's UI.
            fireFlies.GetComponent<MeshRenderer>().sortingLayerName = "UI";
            fireFlies.GetComponent<MeshRenderer>().sortingOrder = 1;

            if(fireFlies.gameObject.activeSelf)
            {
                fireFlies.gameObject.SetActive(false);
            }

            return true;
        }

        public override void UpdateStatus(ENUM_NODE_PROGRESSION_STATUS eStatus)
        {
            base.UpdateStatus(eStatus);

            _LockIcon.SetActive(eStatus == ENUM_NODE_PROGRESSION_STATUS.LOCKED);

            if (_CurProgressIcon != null)
            {
                _CurProgressIcon.SetActive(false);
            }

            //Since meta uses multiple nodes, we arent using inprogresstimer to make active. Use currentnode check as well
            if(eCurrentState == ENUM_NODE_PROGRESSION_STATUS.UNLOCKED || eCurrentState == ENUM_NODE_PROGRESSION_STATUS.INPROGRESS || 
                progressionModel.CurrentNode == nodeID && progressionModel.CurrentNodeStatus == ENUM_NODE_PROGRESSION_STATUS.UNLOCKED)
            {
                // && binds tighter than ||, so the effect shows when the state is unlocked or in
                // progress, or when this node is the model's current node and the model's current
                // status is unlocked.
                ShowInProgressFx();
            }
        }

        /// <summary>
        /// 0 is ignored, 1 selects option1 and any other value selects option2. An option that is
        /// already active is left alone, so repeated calls change nothing.
        /// </summary>
        public void SetOption(int option)
        {
            if (option == 0)
                return; //If zero, the server did not respond with an option. Do nothing

            GameObject newOption = (option == 1) ? option1 : option2;


            if(newOption.activeSelf == false)
            {
                newOption.SetActive(true);

                if (_AddOnOption == false)
                {
                    lockedView.SetActive(false);
                    unlockedView.SetActive(false);
                    completedView.SetActive(false);
                }
            }
        }

        public void ShowInProgressFx()
        {
            _LockIcon.SetActive(false);

            if (_CurProgressIcon != null)
            {
                _CurProgressIcon.SetActive(true);
            }

            // The shared effect is moved under this node and given inProgressFxRef's local
            // position and scale, which places it at that reference point.
            fireFlies.gameObject.SetActive(true);
            fireFlies.gameObject.transform.SetParent(transform);
            fireFlies.gameObject.transform.localPosition = inProgressFxRef.localPosition;
            fireFlies.gameObject.transform.localScale = inProgressFxRef.localScale;


        }

        public void PlayCompletionFx(int option)
        {
            fireFlies.gameObject.SetActive(false);
            _LockIcon.SetActive(false);

            if (_CurProgressIcon != null)
            {
                _CurProgressIcon.SetActive(false);
            }

            // A new particle instance is created on each call and only the latest is kept in
            // completionParticle. It is parented under completionFxRef and placed at its origin at
            // unit scale.
            completionParticle = Instantiate(assetManager.References.GetPrefabByName("RevealParticl _Jan18"));
            completionParticle.GetComponent<RectTransform>().SetParent(completionFxRef.parent);
            completionParticle.transform.SetParent(completionFxRef);
            completionParticle.transform.localScale = Vector3.one;
            completionParticle.transform.localPosition = Vector3.zero;

            // Timing: the status changes to completed one second after this call, and the option
            // appears one second after that, about two seconds in all.
            float timeUntilCompletion = 1f;

            StartCoroutine(ChangeState(option, timeUntilCompletion));
        }

        IEnumerator ChangeState(int option , float seconds)
        {
            yield return new WaitForSeconds(seconds);
            UpdateStatus(ENUM_NODE_PROGRESSION_STATUS.COMPLETED);

            if (_AddOnOption == false)
            {
                // UpdateStatus has just run, so the completed view is hidden again here before the
                // option takes its place.
                completedView.SetActive(false);
            }

            StartCoroutine(ApplyOption(option, 1));
        }

        IEnumerator ApplyOption(int option, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            SetOption(option);

        }

        public override void Cleanup()
        {
            try
            {
                base.Cleanup();

                option1 = null;
                option2 = null;
                rectTransform = null;
                statusPos = null;
                inProgressFxRef = null;
                completionFxRef = null;

                // Destroys the fireflies component and the latest completion particle, then
                // unloads unused assets and forces a collection that waits for finalizers. Any
                // exception is logged and not rethrown.
                Destroy(fireFlies);
                fireFlies = null;
                Destroy(completionParticle);
                completionParticle = null;

                Resources.UnloadUnusedAssets();
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[MetaProgressionNodeView]: Cleanup: Error", e));
            }
        }
    }
}
