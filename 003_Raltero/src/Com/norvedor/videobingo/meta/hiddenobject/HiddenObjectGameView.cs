/*
 * Holds the hidden-object game screen's scene references and carries out the visual steps the
 * mediator asks for: setup, filling sidebar slots, the phone layout, the level-complete animation
 * and resetting buttons. InitView initialises child views, hides the screen and the animation, and
 * resets the buttons. Cleanup drops the scene references and asks Unity to unload unused assets.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class HiddenObjectGameView : VBSceneView
    {
        public Transform sidebarItemsTransform;
        public Transform sidebarButtonsTransform;
        public Transform phoneButtonsAnchorTransform;        
        public Transform roomsParentTransform;
        public GameObject rightSidebarPanel;

        public GameObject[] levelTemplateViews;

        public HiddenObjectSidebarItemView[] sidebarItemViews;

        public Button backgroundButton;

        public Text sidebarTitleText;
        public Button backToBingoButton;
        public MetaGameObjectRefs metaGameObjectRefs;

        [SerializeField]
        private HiddenObjectReferenceCache _assets;

        public Animation levelCompleteAnim;

        public ConfigModel configModel { get; set; }

        internal HiddenObjectReferenceCache AssetList
        {
            get { return _assets; }
        }

        public override void Cleanup()
        {
            try
            {
                base.Cleanup();
                sidebarItemsTransform = null; ;
                sidebarButtonsTransform = null;
                phoneButtonsAnchorTransform = null;
                roomsParentTransform = null;

                levelTemplateViews = null;

                sidebarItemViews = null;

                backgroundButton = null;

                sidebarTitleText = null;
                backToBingoButton = null;
                levelCompleteAnim = null;
                Resources.UnloadUnusedAssets();
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[HiddenObjectGameView]: Cleanup: Error", e));
            }
        }

        public override bool InitView()
        {
            base.InitView();
            // Sorting order 3 on the UI layer puts this canvas below the tutorial panels, which
            // HiddenObjectFTUEView sets to order 4.
            GetComponent<Canvas>().sortingLayerName = "UI";
            GetComponent<Canvas>().sortingOrder = 3;
            // Child views are initialised before the SetActive(false) below, because
            // GetComponentsInChildren without includeInactive skips inactive objects. The search
            // also returns this view itself, which the loop skips. An exception is logged and
            // stops the remaining children from being initialised.
            InitChildViews(gameObject);
            gameObject.SetActive(false);

            levelCompleteAnim.gameObject.SetActive(false);

            ResetLevel();
            return true;
        }

        private void InitChildViews(GameObject go)
        {
            try
            {
                VBSceneView[] views = go.GetComponentsInChildren<VBSceneView>();
                foreach (VBSceneView childView in views)
                {
                    if (childView.gameObject != gameObject)
                    {
                        childView.Init();
                    }
                }
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new System.Exception("[HiddenObjectGameView]: Exception : " + e.Message));
            }
        }

        /// <summary>
        /// A slot whose id is 0 counts as free, and the item goes into the first free slot only.
        /// With slots holding ids 5, 0 and 0 it fills the second slot; with no free slot the item
        /// is not shown.
        /// </summary>
        public void InitNextSidebarItem(MetaObjectInfo objInfo)
        {
            for (int i = 0; i < sidebarItemViews.Length; i++)
            {
                if (sidebarItemViews[i].id == 0)
                {
                    sidebarItemViews[i].InitSidebarItem(objInfo);
                    return;
                }
            }
        }

        /// <summary>
        /// On phones the sidebar buttons move under the phone anchor. With the new toolbar active
        /// the sidebar items keep their position; otherwise they also move to their parent's
        /// origin.
        /// </summary>
        public void SetPhoneLayout()
        {
            sidebarButtonsTransform.parent = phoneButtonsAnchorTransform;
            sidebarButtonsTransform.localPosition = Vector3.zero;


            if (configModel.IsNewToolbarActive)
            {
                return;
            }

            sidebarItemsTransform.localPosition = Vector3.zero;
        }

        public delegate void OnAnimationComplete();
        OnAnimationComplete _animationCompleteCallback;
        /// <summary>
        /// Disables the back, background and help buttons, shows the animation object and waits 2
        /// seconds. It then plays the clip and waits for its length before hiding it, so with a
        /// 3-second clip the callback runs 5 seconds after the start. The callback runs once and is
        /// then cleared.
        /// </summary>
        internal IEnumerator PlayLevelCompleteAnim(OnAnimationComplete callBack = null)
        {
            _animationCompleteCallback = callBack;
            backToBingoButton.interactable = false;
            backgroundButton.interactable = false;
            metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;
            levelCompleteAnim.gameObject.SetActive(true);
            yield return new WaitForSeconds(2);
            levelCompleteAnim.Play();
            yield return new WaitForSeconds(levelCompleteAnim.clip.length);
            levelCompleteAnim.gameObject.SetActive(false);
         
            if (_animationCompleteCallback != null)
            {
                _animationCompleteCallback();
                _animationCompleteCallback = null;
            }
        }

        /// <summary>
        /// Undoes PlayLevelCompleteAnim's button changes and rewinds the animation so the next
        /// completion plays from its start.
        /// </summary>
        public void ResetLevel()
        {
            backToBingoButton.interactable = true;
            backgroundButton.interactable = true;
            metaGameObjectRefs.GetMetagameHelpBtn().interactable = true;
            levelCompleteAnim.Rewind();
        }
    }
}
