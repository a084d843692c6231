/*
 * Controls a progression map that can show one page or several, with previous and next arrow
 * buttons, progress-marker fields and a reward dialog. InitView creates SignalShown, shows or
 * hides the arrows according to IsSinglePageMap and, for multi-page maps, sets activeScreen to -1.
 * MoveToScreen then shows one entry of MapScreens and hides the others. ShowAnimate and
 * HideAnimate scale the whole map in or out over 0.3 seconds. Cleanup empties and drops both
 * screen lists before handing over to the base view.
 */
using System;
using System.Collections.Generic;
using com.norvedor.videobingo.zenject;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.collection1
{
    public class ProgressionMapView : VBSceneView
    {
        public enum ENUM_MAP_SCREEN {
            FIRST_PAGE,
            LAST_PAGE,
        }
        public bool IsSinglePageMap;
        public Button PrevBtn;
        public Button NextBtn;
        public ENUM_MAP_SCREEN MapScreenOnTLCComplete;

        public List<MapLocationGroupView> MapScreens = new List<MapLocationGroupView>(); 

        //Checkpoint Progression Meter
        public bool ShowProgressIndicators;
        public Transform _InProgressMarker;
        public Transform _ProgressMeterMarker;
        public Slider _SliderCollectibleCounter;
        public Text _TxtCollectibleCounter;

        // Dialog for checkpoint reward
        public PanelPuzzleRewardView _RewardDialog;

        public List<Vector3> MarkerPositions;
        internal Signal SignalShown;

        // View supports more than 2 screens
        public List<GameObject> screensToShow;
        public int availableScreens{ get; set; }

        public int activeScreen { get; set; }

        public override bool InitView()
        {
            SignalShown = new Signal();
            EnablePrevBtn(!IsSinglePageMap);
            EnableNextBtn(!IsSinglePageMap);
			base.InitView();
            if (!IsSinglePageMap)
            {
				// -1 marks that no page is showing yet, so the first MoveToScreen call with any
				// index counts as a change and plays the animated reveal.
				this.activeScreen = -1;
            }
			return true;
        }

        internal void ShowQuick()
        {
            gameObject.SetActive(true);
        }

        internal void HideQuick()
        {
            gameObject.SetActive(false);
        }

        internal void ShowAnimate()
        {
            ShowQuick();
            // SignalShown is sent only when the scale-up from 0 to 1 completes, so listeners see
            // the map at full size.
            MetaUtility.AnimateScale(gameObject, 0f, 1f, 0.3f, delegate { SignalShown.Dispatch(); },
                LeanTweenType.easeOutCirc);
        }

        internal void HideAnimate()
        {
            // HideQuick runs as the tween's completion callback, so the object is deactivated only
            // after the shrink ends.
            MetaUtility.AnimateScale(gameObject, 1f, 0f, 0.3f, HideQuick, LeanTweenType.easeInCirc);
        }
	
		public void MoveToScreen(int screenIndex)
		{
           // The loop runs to screensToShow.Count but indexes MapScreens, so MapScreens must hold
           // at least that many entries. An index outside the range hides every page. For example,
           // with three pages and activeScreen 0, MoveToScreen(1) hides pages 0 and 2 and animates
           // page 1. Calling MoveToScreen(1) again shows page 1 instantly.
           for (int i = 0; i < screensToShow.Count; i++)
           {
               if (i != screenIndex)
               {
                   MapScreens[i].HideQuick();
               }
               else
               {
	               if (activeScreen != screenIndex)
	               {
	                   MapScreens[i].ShowAnimate();
	               }
	               else
	               {
		               MapScreens[i].ShowQuick();
	               }
               }
           }
           activeScreen = screenIndex;
        }

        public void EnablePrevBtn(bool enable)
        {
            if (PrevBtn != null)
            {
                PrevBtn.gameObject.SetActive(enable);
            }
        }

        public void EnableNextBtn(bool enable)
        {
            if (NextBtn != null)
            {
                NextBtn.gameObject.SetActive(enable);
            }
        }

        /// <summary>
        /// This changes only whether the arrows can be clicked. EnablePrevBtn and EnableNextBtn
        /// instead activate or deactivate the button objects.
        /// </summary>
        public void EnableArrowButtons(bool enable)
        {
            if (PrevBtn != null)
            {
                PrevBtn.interactable = enable;
            }

            if (NextBtn != null)
            {
                NextBtn.interactable = enable;
            }
        }

        public override void Cleanup()
        {
            // If either list is already null, the exception is logged and the later steps are
            // skipped. The finally block still calls base.Cleanup.
            try
            {
                MapScreens.Clear();
                MapScreens = null;
				screensToShow.Clear();
				screensToShow = null;
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[ProgressionMapView]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
