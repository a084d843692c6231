/*
 * Runs the progression map panel. It shows or hides the panel on ShowProgressionPanel and relays
 * reward VOs to the dialog system. On each MapUpdate it decides which map screens are available
 * and which one is shown, then refreshes the navigation buttons, collectible counter and
 * in-progress marker. State is shared through MetagameCollection1Model (screenInfo,
 * currentPuzzleId, markerPosId, initDone) and the view's activeScreen, availableScreens and
 * screensToShow. A single-page map lets each screen group update itself; a paged map needs binder
 * screen info that matches the view's screen count.
 */
using UnityEngine;
using Zenject;
namespace com.norvedor.videobingo.meta.collection1
{
    public class ProgressionMapMediator : VBSceneMediator
    {
        private ProgressionMapView _view;
        [Inject] public new ProgressionMapView view {get { return _view; } set { _view = value; base.view = _view; } }
        [Inject] public ShowProgressionPanel showProgression { get; set; }
        [Inject] private MetaGameBinder binder;
        [Inject] public MetagameCollection1Model metaModel { get; set; }
        [Inject] public MetagameCollectionAssets assetManager { get; set; }
        [Inject] public MapUpdate mapUpdate { get; set; }
        [Inject] public CollectionsModel collectionsModel { get; set; }

        [Inject] public ShowPuzzleRewardPanel showPuzzReward { get; set; }

        [Inject] public ShowDialogSignal showDialogSignal { get; set; }

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();

            // Sets the static materials shared by all MapLocationView instances.
            MapLocationView.SetNormalMaterial(assetManager.GetMaterialByName("DefaultMaterial"));
            MapLocationView.SetTintMaterial(assetManager.GetMaterialByName("TintMaterial"));
            view.SignalShown.AddListener(OnShowSignal);
            showProgression.AddListener(OnShowProgressionPanel);
            mapUpdate.AddListener(OnMapUpdate);
            showPuzzReward.AddListener(ShowRewardDialog);

            // Paging is set up only for multi-page maps that have both buttons; otherwise
            // screenInfo is not loaded here.
            if (!view.IsSinglePageMap)
            {
                if (view.NextBtn != null && view.PrevBtn != null)
                {
                    InitMapData();
                    // Runs before any MapUpdate, so it uses whatever availableScreens and
                    // activeScreen the view starts with.
                    UpdateNavigationBtns();
                    view.NextBtn.onClick.AddListener(OnClickNext);
                    view.PrevBtn.onClick.AddListener(OnClickPrev);
                }
            }
            view.HideQuick();
        }

        private void InitMapData()
        {
            metaModel.screenInfo = binder.GetProgressionScreenInfo();
            // A mismatch throws out of OnInit after the signal listeners are already added, and
            // the panel is not hidden.
            if (metaModel.screenInfo.numScreens != view.MapScreens.Count)
            {
                throw new UnityException($"Available Screen count({view.MapScreens.Count}) not matching with Screen count in screen info({metaModel.screenInfo.numScreens})");
            }
          
        }

        void OnShowSignal()
        {
            metaModel.initDone = true;
        }

        void OnShowProgressionPanel(bool show,bool quick)
        {
            if (show)
            {
                // quick true skips the animation in both directions.
                if (quick)
                {
                    view.ShowQuick();
                }
                else
                {
                    view.ShowAnimate();
                }
               
            }
            else
            {

                if (quick)
                {
                    view.HideQuick();
                }
                else
                {
                    view.HideAnimate();
                }
            }
        }

        void ShowRewardDialog(PuzzleCompletePanelVO vo)
        {
            // Hands the VO and the view's _RewardDialog to ShowDialogSignal.
            showDialogSignal.Dispatch(vo, view._RewardDialog);
        }


        // collection stuff

      

        void OnMapUpdate()
        {
            // While unfinished, the progress indicators follow view.ShowProgressIndicators; once
            // complete they are hidden and single-page screens are left as they are.
            if (!metaModel.metagameComplete)
            {
            
                if (!view.IsSinglePageMap)
                {
                    UpdateMapScreen();
                }else{
                    foreach (var screen in  view.MapScreens)
                    {
                        screen.UpdateSinglePageMap();
                    }
                } 
              
                ShowMapProgressionElements(view.ShowProgressIndicators);
                if (view.ShowProgressIndicators)
                {
                    
                    UpdateCollectibleCounter();
                    UpdateMarker();
                }
            }
            else
            {
                if (!view.IsSinglePageMap)
                {
                    UpdateMapScreen();
                }
                ShowMapProgressionElements(false);
               
            }
            
        }


        // map navigation
        #region Map Navigation

        void UpdateMapScreen()
        {
            // Order matters: available screens are rebuilt before moving, and the buttons are
            // refreshed after activeScreen changes.
            SetAvailableScreens();
            int activeScreen = GetScreenNumber();
            view.MoveToScreen(activeScreen);
            UpdateNavigationBtns();
        }

        void OnClickNext()
        {
            // Relies on UpdateNavigationBtns having disabled Next at the last available screen.
            view.MoveToScreen(view.activeScreen + 1);
            UpdateNavigationBtns();            
        }

        void OnClickPrev()
        {
            view.MoveToScreen(view.activeScreen - 1);
            UpdateNavigationBtns();
        }

        void UpdateNavigationBtns()
        {
            // Example: with 3 available screens, screen 0 disables Prev and screen 2 disables
            // Next.
            view.EnablePrevBtn(view.activeScreen > 0);
            view.EnableNextBtn(view.activeScreen < (view.availableScreens - 1));
        }

        void SetAvailableScreens()
        {
            ResetScreens();
            // Screens up to and including the current one are available; e.g. 5 levels per screen
            // and puzzle 7 give screen 1, so screens 0 and 1. A finished metagame opens all
            // screens. The count must not exceed MapScreens.Count.
            int screens = GetScreenNumber()+1;
            if (metaModel.isMetaGameComplete)
                screens = view.MapScreens.Count;           
          
            // screensToShow is rebuilt from scratch, so availableScreens matches its new count.
            view.screensToShow.Clear();
            for (int i = 0; i < screens; i++)
            {
                view.screensToShow.Add(view.MapScreens[i].gameObject);
            }
            view.availableScreens = view.screensToShow.Count;
        }

        void ResetScreens()
        {
            for (int i = 0; i < view.MapScreens.Count; i++)
            {
                view.MapScreens[i].HideQuick();
            }
        }

        int GetScreenNumber()
        {
            // When finished, or at puzzle 0 or below, the result depends only on
            // MapScreenOnTLCComplete: 0 selects the first screen, any other value the last.
            if (metaModel.isMetaGameComplete || metaModel.currentPuzzleId<=0)
            {
                //Last Badge Complete - load last screen
                // or Fist Location unlocked
                // [OR] user on the very first screen            
               return (int)view.MapScreenOnTLCComplete == 0 ? 0 : view.MapScreens.Count - 1;
            }
            else
            {
                // Both branches compute the integer quotient, since the division happens before
                // the float cast: puzzle 10 with 5 per screen gives 2, and puzzle 7 gives 1.
                // levelsPerScreen must be nonzero.
                if (metaModel.currentPuzzleId % metaModel.screenInfo.levelsPerScreen == 0)
                {
                    return metaModel.currentPuzzleId / metaModel.screenInfo.levelsPerScreen;
                }
                else
                {
                    return Mathf.FloorToInt((float)(metaModel.currentPuzzleId / metaModel.screenInfo.levelsPerScreen));
                }
            }
        }

        #endregion

        // Map progression indicators
        #region Progress Indicator

        void ShowMapProgressionElements(bool show)
        {
            view._InProgressMarker.gameObject.SetActive(show);
            view._ProgressMeterMarker.gameObject.SetActive(show);
        }

        private void UpdateCollectibleCounter()
        {

            if (view._SliderCollectibleCounter != null && view._TxtCollectibleCounter != null)
            {
                int coll = collectionsModel.GetCollectiblesCount();
                int required = metaModel.puzzleSetData.puzzlesData[metaModel.currentPuzzleId].staticData.config.collectiblesRequired;
                // An InProgress current location shows as full: e.g. 3 of 10 normally gives 0.3
                // and "3/10", but InProgress gives 1 and "10/10".
                if (metaModel.mapData.locationsData[metaModel.currentPuzzleId].status == ENTRY_STATUS.InProgress)
                {
                    coll = required;
                }
                view._SliderCollectibleCounter.value = (float)coll / (float)required;
                view._TxtCollectibleCounter.text = $"{coll}/{required}";
            }
        }
        private void UpdateMarker()
        {
            if (view._InProgressMarker != null)
            {
                int posId = metaModel.currentPuzzleId;

                // Moves only when the current puzzle changed since the last placement recorded in
                // markerPosId; the marker ends at MarkerPositions[posId], which needs an entry for
                // each puzzle id reached.
                if (metaModel.markerPosId != posId)
                {
                    if (posId > 0)
                    {
                        Vector3 from = view.MarkerPositions[posId - 1];
                        view._InProgressMarker.localPosition = from;
                    }
                    Vector3 target = view.MarkerPositions[posId];
                    view._InProgressMarker.localPosition = target;

                    metaModel.markerPosId = posId;
                }

            }
        }

        #endregion
        /// <summary>
        /// Removals are tried together; any failure is logged, and base.Cleanup always runs from
        /// finally.
        /// </summary>
        public override void Cleanup()
        {
            try
            {
                if (view.NextBtn != null && view.PrevBtn != null)
                {
                    view.NextBtn.onClick.RemoveListener(OnClickNext);
                    view.PrevBtn.onClick.RemoveListener(OnClickPrev);
                }
                view.SignalShown.RemoveListener(OnShowSignal);
                showProgression.RemoveListener(OnShowProgressionPanel);
                mapUpdate.RemoveListener(OnMapUpdate);
                showPuzzReward.RemoveListener(ShowRewardDialog);
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[ProgressionMapMediator]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }

    }
}
