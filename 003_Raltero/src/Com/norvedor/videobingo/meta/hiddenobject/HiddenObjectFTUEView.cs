/*
 * Plays a fixed, timed tutorial over the hidden-object game by switching scene objects on and off.
 * InitView pushes each tutorial panel's mesh onto the UI sorting layer. BeginFTUE is a coroutine
 * started by HiddenObjectFTUEMediator, which also assigns configModel and metaGameObjectRefs
 * before it can run. Input stays blocked from the first step to the last.
 */
using System.Collections;
using UnityEngine;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class HiddenObjectFTUEView : VBSceneView
    {

        #region Public variables

        public GameObject[] ftuePanels;
        public GameObject inputBlocker;
        public GameObject backgroundOverlay;
        public GameObject sidebarOverlay;
        public GameObject sidebarButtonOverlay;
        public GameObject ftueSidebarItem;
        public GameObject ftueGameItem;
        public GameObject ftueHintItem;

        #endregion Public variables

        public ConfigModel configModel;
        public MetaGameObjectRefs metaGameObjectRefs;

        #region VBSceneView overrides
        public override bool InitView()
        {
            base.InitView();
            // Order 4 puts any mesh in a panel above the game canvas, which
            // HiddenObjectGameView.InitView sets to order 3 on the same UI layer. The search
            // includes inactive children, and panels without a MeshRenderer are left unchanged.
            foreach (GameObject panel in ftuePanels)
            {
                MeshRenderer meshRenderer = panel.GetComponentInChildren<MeshRenderer>(true);
                if (meshRenderer != null)
                {
                    meshRenderer.sortingLayerName = "UI";
                    meshRenderer.sortingOrder = 4;
                }
            }
            return true;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Runs four steps lasting 6, 6, 4+2 and 6 seconds, 24 seconds in all, each switching from
        /// one ftuePanels entry to the next, so ftuePanels must hold at least four entries. Nothing
        /// ends the sequence early short of stopping the coroutine.
        /// </summary>
        public IEnumerator BeginFTUE()
        {
            inputBlocker.SetActive(true);
            ftuePanels[0].SetActive(true); //game tutorial
            ftueSidebarItem.SetActive(true);
            backgroundOverlay.SetActive(true);
            sidebarButtonOverlay.SetActive(true);
            yield return new WaitForSeconds(6);
            ftuePanels[0].SetActive(false);
            ftuePanels[1].SetActive(true); //sidebar item tutorial
            backgroundOverlay.SetActive(false);
            sidebarOverlay.SetActive(true);
            ftueGameItem.SetActive(true);
            yield return new WaitForSeconds(6);
            ftuePanels[1].SetActive(false);
            ftuePanels[2].SetActive(true);
            sidebarOverlay.SetActive(false);
            ftueGameItem.SetActive(false);
            yield return new WaitForSeconds(4);
            // The cross-out animation plays on the sidebar item shown since the first step, two
            // seconds before the hint step replaces panel 2.
            ftueSidebarItem.GetComponentInChildren<Animator>().Play("HiddenObjectCrossOut");
            yield return new WaitForSeconds(2);
            ftuePanels[2].SetActive(false);
            ftuePanels[3].SetActive(true); // hint button tutorial
            sidebarButtonOverlay.SetActive(false);
            backgroundOverlay.SetActive(true);
            ftueHintItem.SetActive(true);
            yield return new WaitForSeconds(6);
            ftuePanels[3].SetActive(false);
            // Every object switched on during the sequence is off again after these lines.
            inputBlocker.SetActive(false);
            backgroundOverlay.SetActive(false);
            ftueHintItem.SetActive(false);
            ftueSidebarItem.SetActive(false);
            if (configModel.IsNewToolbarActive)
            {
                metaGameObjectRefs.GetMetagameHelpBtn().gameObject.SetActive(true);
            }
        }

        #endregion
    }
}
