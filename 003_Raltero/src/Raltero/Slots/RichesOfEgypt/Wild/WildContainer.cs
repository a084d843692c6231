/*
 * Manages the wild overlays on the reels. An expand request creates an expanding wild, and once
 * every tracked wild has finished expanding, the expanding-wild model is told. A slide request
 * turns each expanded wild into a sliding wild on the same GameObject, slides the wilds left to
 * right with staggered delays, destroys those that left the grid and reports the reels still
 * occupied. A clear request destroys both kinds and reports no occupied reels. Zenject calls
 * OnPostInject, which stores the dependencies and subscribes to the model events.
 */
namespace Raltero.Slots.RichesOfEgypt.Wild {
    using GameFeatures.ExpandingWild;
    using GameFeatures.SlidingWild;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Zenject;

    public class WildContainer : MonoBehaviour {
        /// <summary>
        /// Maps each expanding wild to whether its expansion has finished; emptied after the wilds
        /// are converted to sliding wilds.
        /// </summary>
        private Dictionary<ExpandingWildView, bool> expandingWildsCompleted = new Dictionary<ExpandingWildView, bool>();
        /// <summary>
        /// Sliding wilds that have finished the current slide; DestroyAllSlidingWilds destroys the
        /// objects held here.
        /// </summary>
        private HashSet<SlidingWildView> slidingWildsCompletedMap = new HashSet<SlidingWildView>();
        /// <summary>
        /// Wilds reported as leaving the grid, kept until every slide ends so the completion check
        /// still counts them.
        /// </summary>
        private List<SlidingWildView> slidingWildsMarkedForRemoval = new List<SlidingWildView>();
        /// <summary>
        /// Sliding wilds sorted by x position; the list survives between slide requests, so wilds
        /// kept from earlier rounds slide again together with new ones.
        /// </summary>
        private List<SlidingWildView> slidingWildsOrderedCollection = new List<SlidingWildView>();

        private IFactory<ExpandingWildView> expandingWildFactory;
        private IExpandingWildContainerPM expandingWildContainerPM;
        private ISlidingWildContainerPM slidingWildContainerPM;
        private SlidingWildVO slidingWildVO;
        private IInstantiator instantiator;

        [Inject]
        public void OnPostInject(IExpandingWildContainerPM expandingWildContainerPM, ISlidingWildContainerPM slidingWildContainerPM, SlidingWildVO slidingWildVO,
            IInstantiator instantiator, IFactory<ExpandingWildView> expandingWildFactory) {

            this.expandingWildContainerPM = expandingWildContainerPM;
            this.slidingWildContainerPM = slidingWildContainerPM;
            this.slidingWildVO = slidingWildVO;
            this.expandingWildFactory = expandingWildFactory;
            this.instantiator = instantiator;

            SetupExpandingWilds();
            SetupSlidingWilds();
        }

        private void SetupExpandingWilds() {
            expandingWildContainerPM.ExpandWildAtPosition += OnExpandWildAtPosition;
            expandingWildContainerPM.ClearExpandedWilds += OnClearWilds;
        }

        private void SetupSlidingWilds() {
            slidingWildContainerPM.OnSlideWildsRequested += OnSlideAllWildsRequested;
        }

        private void OnExpandWildAtPosition(Vector2 reelCoordToShowWild) {
            ExpandingWildView instance = expandingWildFactory.Create();

            expandingWildsCompleted[instance] = false;

            instance.ExpansionCompleted += OnExpansionCompleted;
            instance.ShowAtPosition(reelCoordToShowWild);
        }

        private void OnExpansionCompleted(ExpandingWildView view) {
            view.ExpansionCompleted -= OnExpansionCompleted;
            expandingWildsCompleted[view] = true;

            // With two wilds, the first completion leaves one false entry and nothing is sent; the
            // second completion sends AllWildsHaveExpanded.
            if (AreAllWildsExpanded()) {
                expandingWildContainerPM.AllWildsHaveExpanded();
            }
        }

        private bool AreAllWildsExpanded() {
            foreach (bool expanded in expandingWildsCompleted.Values) {
                if (expanded == false) {
                    return false;
                }
            }

            return true;
        }

        private void DestroyAllExpandedWilds() {
            foreach (ExpandingWildView view in expandingWildsCompleted.Keys) {
                view.Destroy();
            }

            expandingWildsCompleted.Clear();
        }

        private void DestroyAllSlidingWilds() {
            slidingWildsMarkedForRemoval.Clear();
            slidingWildsOrderedCollection.Clear();

            foreach (SlidingWildView view in slidingWildsCompletedMap) {
                Destroy(view.gameObject);
            }
            slidingWildsCompletedMap.Clear();
        }

        private void OnClearWilds() {
            DestroyAllExpandedWilds();
            DestroyAllSlidingWilds();
            expandingWildContainerPM.UpdateReelsCurrentlyOccupied(new List<int>());
        }

        private void OnSlideAllWildsRequested() {
            ReplaceExpandedWildsWithSlidingWilds();

            // Emptying the map stops the converted views from being converted again or counted by
            // AreAllWildsExpanded.
            expandingWildsCompleted.Clear();

            SortSlidingWildsListByXPos();

            // With no sliding wilds, no slide callback would ever arrive, so completion is
            // reported at once.
            if (slidingWildsOrderedCollection.Count == 0) {
                slidingWildContainerPM.NotifyAllSlidesComplete();
                return;
            }

            StartSlidingAllSlidingWildViews();
        }

        private void ReplaceExpandedWildsWithSlidingWilds() {
            foreach(ExpandingWildView expandingWildView in expandingWildsCompleted.Keys) {
                SlidingWildView sliding = instantiator.InstantiateComponent<SlidingWildView>(expandingWildView.gameObject);
                sliding.Initialise(expandingWildView.ReelIndex);
                sliding.OnWildLeavesGrid += OnWildLeavesGrid;
                // Destroy here removes only the ExpandingWildView component; the GameObject lives
                // on, carrying the new SlidingWildView.
                Destroy(expandingWildView);

                slidingWildsOrderedCollection.Add(sliding);
            }
        }

        private void StartSlidingAllSlidingWildViews() {
            // Cleared so that completions from an earlier slide do not count toward this one.
            slidingWildsCompletedMap.Clear();
            for (int i = 0; i < slidingWildsOrderedCollection.Count; i++) {
                SlidingWildView slidingWildView = slidingWildsOrderedCollection[i];
                slidingWildView.OnSlideComplete += OnSlidingWildCompleted;

                // The delay grows with position: with DelayBetweenSlides at 0.2, the third wild
                // from the left (i = 2) waits 0.4.
                slidingWildView.SlideWild(i * slidingWildVO.DelayBetweenSlides);
            }
        }

        private void OnSlidingWildCompleted(SlidingWildView view) {
            view.OnSlideComplete -= OnSlidingWildCompleted;
            slidingWildsCompletedMap.Add(view);

            if (AllWildsAreSlid()) {
                OnAllSlidingWildsCompleted();
            }
        }

        private bool AllWildsAreSlid() {
            foreach (SlidingWildView view in slidingWildsOrderedCollection) {
                if (slidingWildsCompletedMap.Contains(view) == false) {
                    return false;
                }
            }

            return true;
        }

        private void OnAllSlidingWildsCompleted() {
            // Removal waits until all slides end so AllWildsAreSlid still sees these wilds; it
            // runs before the occupied reels are reported, so those reels are left out.
            foreach (SlidingWildView view in slidingWildsMarkedForRemoval) {
                slidingWildsCompletedMap.Remove(view);
                slidingWildsOrderedCollection.Remove(view);
                Destroy(view.gameObject);
            }

            slidingWildsMarkedForRemoval.Clear();

            slidingWildContainerPM.NotifyAllSlidesComplete();
            expandingWildContainerPM.UpdateReelsCurrentlyOccupied(GetCurrentExpandedWildsPositions());
        }

        private void OnWildLeavesGrid(SlidingWildView view) {
            view.OnWildLeavesGrid -= OnWildLeavesGrid;
            slidingWildsMarkedForRemoval.Add(view);
        }

        private void SortSlidingWildsListByXPos() {
            if (slidingWildsOrderedCollection.Count > 0) {
                slidingWildsOrderedCollection.Sort((SlidingWildView a, SlidingWildView b) => {
                    // Ascending world x puts the leftmost wild first, so it gets index 0 and no
                    // delay.
                    Vector3 originalX = a.transform.position;
                    return originalX.x.CompareTo(b.transform.position.x);
                });
            }
        }

        /// <summary>
        /// Returns the reel index of each remaining sliding wild, in left-to-right order.
        /// </summary>
        public List<int> GetCurrentExpandedWildsPositions() {
            List<int> expandedWildsPositions = new List<int>();

            foreach (SlidingWildView view in slidingWildsOrderedCollection) {
                expandedWildsPositions.Add(view.CurrentReelIndex);
            }
            return expandedWildsPositions;
        }
    }
}
