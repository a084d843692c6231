/*
 * Displays the saga map and moves between its screens. MoveToScreen either tweens a ScrollRect
 * between per-screen normalized positions or, with no scroll alignment, slides a transition image
 * across while swapping which screen is active halfway through. A foreground ScrollRect follows in
 * groups of screens. isPanning blocks overlapping moves until the map scroll or transition
 * finishes. GetScreenNumber maps a node to a screen through levelsPerScreen, and Cleanup cancels
 * the tweens and unloads unused assets.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Spine.Unity;
using System;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaSagaMapView : ProgressionMapSceneView
    {
        #region Public Properties
        //Map Scroll with smaller area
        [Header("Map Screen scroll parameters : ")]
        public GameObject SagaMapObject;
        public int _MapScrollDirection = -1;
        public float MapScrollDuration = 1.5f;
        /// <summary>
        /// One normalized scroll position per screen, indexed by screen index.
        /// </summary>
        public List<float> MapScrollPos = new List<float>();
        public ScrollRect MapScrollRect;
        public MAP_ALIGNMENT MapScrollAlignment;
        public LeanTweenType MapScreenLeanTweenType;
        private LTDescr MapTween;
        //Foreground elements are children of this foreground scroll
        public List<GameObject> ForeGroundScreens = new List<GameObject>();
        public float ForegroundScrollDuration = 1.3f;
        /// <summary>
        /// One normalized position per foreground group of screens.
        /// </summary>
        public List<float> ForeGroundScrollPos = new List<float>();
        [Header("ForeGround scroll parameters : ")]
        public ScrollRect ForeGroundScrollRect;
        public LeanTweenType ForeGroundScreenLeanTweenType;
        private LTDescr ForeGroundTween;

        [Header("NPC on Map parameters : ")]
        public SkeletonAnimation NPCAnim;
        public SAGA_NPC_ANIM_TYPE NPCAnimType;
        public RectTransform NPCStartMarker;

        public GameObject NpcOnFinishLine;

        public GameObject transitionImage;

        [Header(" ")]
        public bool ShowTLCCompletionEffect = true;

        public MetaPathFinderRewardView RewardDialog;

        public INodeProgressionModel progressionModel;
        public bool canPlayPanSound;

        /// <summary>
        /// Upper node bound for each screen, checked in order by GetScreenNumber.
        /// </summary>
        public int[] levelsPerScreen;
        #endregion

        #region Managing Active screens in map
        /// <summary>
        /// Filled by MetaSagaMapMediator with the screens up to the current progression.
        /// </summary>
        public List<GameObject> screensToShow { get; set; }
        public int availableScreens { get; set; }
        public bool isPanning { get; set; }
        #endregion

        #region Private Fields
        /// <summary>
        /// Goes from None to No on the first MoveToScreen and to Yes after that; while No, moves
        /// happen with zero duration.
        /// </summary>
        private CanPan canPan;
        private float screenWidth;
        #endregion

        [Header("Objects to hide during loading screen : ")]
        public GameObject[] sagaMapObjects;

        public enum MAP_ALIGNMENT
        {
            None,
            HORIZONTAL,
            VERTICAL
        }

        private enum CanPan
        {
            None,
            No,
            Yes
        }

        public override bool InitView()
        {
            base.InitView();

            // Cached for ShowMapTransition.
            screenWidth = Screen.width;           // to move the transitoin image

            return true;
        }

        public MetaSagaNodeView this[int index]
        {
            get
            {
                // 1-based: this[1] is nodes[0], and index 0 would read nodes[-1].
                return this.nodes[index - 1] as MetaSagaNodeView;
            }
        }

        #region Panning Methods
        /**to move the carousel to next or prev carousel
         */
        public override void MoveToScreen(int screenIndex)
        {
            // Requests made while a move is running are ignored, and activeScreen stays unchanged.
            if (this.isPanning) return;

            // An activeScreen of -1 means no screen is set yet, so the first call, and a call for
            // the same screen, only update state.
            if (activeScreen != -1 && activeScreen != screenIndex)
            {
                isPanning = true;

                if (canPlayPanSound)
                    CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("SFX_Saga_Map_Panning", false);

                //This can be used if we want to transition between screens without moving
                if (canPan == CanPan.No && MapScrollAlignment != MAP_ALIGNMENT.None)
                    MoveMap(MapScrollPos[activeScreen], MapScrollPos[screenIndex], 0);
                //Vertical Or Horizontal Scroll
                else if (MapScrollAlignment != MAP_ALIGNMENT.None)
                    MoveMap(MapScrollPos[activeScreen], MapScrollPos[screenIndex], MapScrollDuration);
                else ShowMapTransition(screenIndex, activeScreen);

                if (ForeGroundScrollRect != null)
                {
                    // Screens are grouped screens.Count / ForeGroundScreens.Count at a time, with
                    // integer division. With 6 screens and 2 foreground screens, screens 0 to 2
                    // use position 0 and screens 3 to 5 use position 1.
                    if (canPan == CanPan.No)
                        MoveForeGround(ForeGroundScrollPos[activeScreen / (screens.Count / ForeGroundScreens.Count)], ForeGroundScrollPos[screenIndex / (screens.Count / ForeGroundScreens.Count)], 0);
                    else if ((screenIndex - activeScreen == 1) || (activeScreen - screenIndex == 1))
                    {
                        // On a single step, the foreground only moves when crossing a group
                        // border.
                        if (screenIndex / (screens.Count / ForeGroundScreens.Count) != activeScreen / (screens.Count / ForeGroundScreens.Count))
                            MoveForeGround(ForeGroundScrollPos[activeScreen / (screens.Count / ForeGroundScreens.Count)],
                                           ForeGroundScrollPos[screenIndex / (screens.Count / ForeGroundScreens.Count)], ForegroundScrollDuration);
                    }
                    else
                    {
                        // Jumps of more than one screen always tween the foreground, even inside
                        // one group.
                        MoveForeGround(ForeGroundScrollPos[activeScreen / (screens.Count / ForeGroundScreens.Count)],
                             ForeGroundScrollPos[screenIndex / (screens.Count / ForeGroundScreens.Count)], ForegroundScrollDuration);
                    }
                }
            }

            // Enum arithmetic moves None to No and No to Yes; Yes stays Yes.
            canPan = (canPan == CanPan.None || canPan == CanPan.No) ? canPan + 1 : CanPan.Yes;

            // Set right away, before any tween finishes.
            activeScreen = screenIndex;
        }

        private void MoveMap(float startPos, float endPos, float time)
        {
            if (MapScrollRect != null)
            {
                MapTween = LeanTween.value(MapScrollRect.gameObject, startPos, endPos, time)
                                    .setOnUpdate(OnUpdateMapScroll).setEase(MapScreenLeanTweenType)
                                    .setOnComplete(OnMapScrollComplete);
            }
        }

        private void ShowMapTransition(int screenIndex, int activeIndex)
        {
            // The image starts 1.25 screen widths to one side and moves to 1.5 widths on the
            // other. With a width of 1080 and a forward move, it goes from x -1350 to 1620, and at
            // half time only the target screen is left active.
            float time = canPan == CanPan.No ? 0 : MapScrollDuration;

            transitionImage.gameObject.SetActive(true);
            Vector3 transitionPos = transitionImage.transform.localPosition;
            transitionPos.x = (screenIndex - activeIndex) > 0 ? (0 - screenWidth * 1.25f) : (0 + screenWidth * 1.25f);
            transitionImage.transform.localPosition = transitionPos;
            transitionPos.x = (screenIndex - activeIndex) > 0 ? (0 + screenWidth * 1.5f) : (0 - screenWidth * 1.5f);

            LeanTween.moveLocal(transitionImage, transitionPos, time).setOnComplete(() => { OnMapTransitionComplete(); });
            LeanTween.delayedCall(time / 2.0f, () =>
            {
                for (int i = 0; i < screens.Count; i++)
                {
                    screens[i].SetActive(i == screenIndex ? true : false);
                }
            });
        }

        private void OnMapTransitionComplete()
        {
            transitionImage.gameObject.SetActive(false);

            // Map scroll and transition completion clear isPanning; foreground completion does
            // not.
            isPanning = false;
        }

        private void MoveForeGround(float startPos, float endPos, float time)
        {
            if (ForeGroundScrollRect != null)
            {
                ForeGroundTween = LeanTween.value(ForeGroundScrollRect.gameObject, startPos, endPos, time)
                                    .setOnUpdate(OnUpdateForeGroundScroll)
                                    .setEase(ForeGroundScreenLeanTweenType)
                                    .setOnComplete(OnForeGroundScrollComplete);
            }
        }

        /// <summary>
        /// The foreground axis follows MapScrollAlignment; with None it is not moved.
        /// </summary>
        private void OnUpdateForeGroundScroll(float val)
        {
            if (MapScrollAlignment == MAP_ALIGNMENT.VERTICAL)
                ForeGroundScrollRect.verticalNormalizedPosition = val;
            else if (MapScrollAlignment == MAP_ALIGNMENT.HORIZONTAL)
                ForeGroundScrollRect.horizontalNormalizedPosition = val;
        }

        private void OnUpdateMapScroll(float val)
        {
            if (MapScrollAlignment == MAP_ALIGNMENT.VERTICAL)
                MapScrollRect.verticalNormalizedPosition = val;
            else if (MapScrollAlignment == MAP_ALIGNMENT.HORIZONTAL)
                MapScrollRect.horizontalNormalizedPosition = val;
        }

        private void OnMapScrollComplete()
        {
            isPanning = false;

            RemoveTween(MapTween);
        }

        private void OnForeGroundScrollComplete()
        {
            RemoveTween(ForeGroundTween);
        }

        private void RemoveTween(LTDescr tween)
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
        #endregion

        /// <summary>
        /// Returns the first screen whose bound is at least the node. With bounds 5, 10 and 15,
        /// node 7 gives 1 and node 20 falls back to 0.
        /// </summary>
        public int GetScreenNumber(int node)
        {
            for (int i = 0; i < levelsPerScreen.Length; i++)
            {
                if (levelsPerScreen[i] >= node) 
                {
                    return i;
                }
            }

            return 0;
        }

        #region Clean up
        public override void Cleanup()
        {
            try
            {
                // Base cleanup runs first; an exception anywhere here is logged and skips the
                // remaining steps.
                base.Cleanup();

                RemoveTween(MapTween);
                RemoveTween(ForeGroundTween);

                screensToShow.Clear();
                screensToShow = null;

                // Unload all the textures on this view
                System.GC.Collect();
                // Runs after GC.Collect so the collected objects no longer hold the assets.
                Resources.UnloadUnusedAssets();
            }
            catch (Exception ex)
            {
                VBLog.LogHandledException(new LogException("[MetaSagaMapView]: Cleanup: Error", ex));
            }
        }
        #endregion

        #region Handle Loading Screen Presence 
        public void ToggleSegaMapObjects(bool state)
        {
            for (int i = 0; i < sagaMapObjects.Length; i++)
            {
                var obj = sagaMapObjects[i];
                // Null entries are skipped.
                if (obj != null)
                {
                    obj.SetActive(state);
                }
            }
        }
        #endregion
    }
}
