/*
 * Shows an expanding wild each time the expanding-wild model asks for one at a reel coordinate.
 * Once every shown wild reports its expansion finished, it tells that model and restores the show
 * flag on wild tiles of those reels. When the sliding-wild model asks for a slide, each expanding
 * view becomes a sliding view on the same GameObject; these are ordered left to right by x and
 * started with staggered delays. Wilds that leave the grid are destroyed only after all slides
 * finish, and then both models are notified, including which reels are still occupied. A clear
 * request destroys the wilds and reports that no reels are occupied.
 */
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.GameFeatures.ExpandingWild;
using Raltero.Slots.GameFeatures.SlidingWild;
using UnityEngine;
using Zenject;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Tiles;

namespace Raltero.Slots.ChristmasMagic
{
    public class ChristmasMagicExpandingWildsView : MonoBehaviour
    {
        #region Private Fields

        [SerializeField]
        private string tileShowParameter;

        private IFactory<ExpandingWildView> expandingWildFactory;
        private IChristmasMagicExpandingWildsPresenter christmasMagicExpandingWildsPresenter;
        private IExpandingWildContainerPM expandingWildContainerPM;
        private ISlidingWildContainerPM slidingWildContainerPM;
        private IVisibleStoppedTilesModel visibleStoppedTilesModel;

        private ExpandingWildVO expandingWildVO;
        private SlidingWildVO slidingWildVO;

        private IInstantiator instantiator;

        /// <summary>
        /// Maps each shown expanding wild to whether its expansion has finished. The keys also
        /// serve as the set of live expanding views.
        /// </summary>
        private Dictionary<ExpandingWildView, bool> expandingWildsCompleted = new Dictionary<ExpandingWildView, bool>();
        /// <summary>
        /// Holds sliding wilds whose current slide has finished. Views stay in it between rounds,
        /// and DestroyAllSlidingWilds destroys what it holds.
        /// </summary>
        private HashSet<SlidingWildView> slidingWildsCompletedMap = new HashSet<SlidingWildView>();
        /// <summary>
        /// Holds wilds that left the grid during the current slide. OnAllSlidingWildsCompleted
        /// destroys them.
        /// </summary>
        private List<SlidingWildView> slidingWildsMarkedForRemoval = new List<SlidingWildView>();
        /// <summary>
        /// Holds the sliding wilds in left-to-right order. A wild's index sets its slide delay and
        /// its place in the reported reel positions.
        /// </summary>
        private List<SlidingWildView> slidingWildsOrderedCollection = new List<SlidingWildView>();
        
        #endregion Private Fields


        #region Public Properties

        /// <summary>
        /// Builds a new list on every access. The order follows the dictionary, not the reel order.
        /// </summary>
        public List<ExpandingWildView> ExpandingWildViews => expandingWildsCompleted.Keys.ToList();

        #endregion Public Properties


        #region Public Methods

        /// <summary>
        /// Runs on Zenject injection. Both models' handlers are attached before the view is handed
        /// to the presenter.
        /// </summary>
        [Inject]
        public void Construct(IChristmasMagicExpandingWildsPresenter christmasMagicExpandingWildsPresenter, IExpandingWildContainerPM expandingWildContainerPM, ISlidingWildContainerPM slidingWildContainerPM, ExpandingWildVO expandingWildVO, SlidingWildVO slidingWildVO, IInstantiator instantiator, IVisibleStoppedTilesModel visibleStoppedTilesModel, IFactory<ExpandingWildView> expandingWildFactory)
        {
            this.expandingWildContainerPM = expandingWildContainerPM;
            this.christmasMagicExpandingWildsPresenter = christmasMagicExpandingWildsPresenter;
            this.slidingWildContainerPM = slidingWildContainerPM;
            this.expandingWildVO = expandingWildVO;
            this.slidingWildVO = slidingWildVO;
            this.expandingWildFactory = expandingWildFactory;
            this.instantiator = instantiator;
            this.visibleStoppedTilesModel = visibleStoppedTilesModel;

            SetupExpandingWilds();
            SetupSlidingWilds();

            christmasMagicExpandingWildsPresenter.SetView(this);
        }

        /// <summary>
        /// Returns the reel index of each sliding wild, left to right. Expanding wilds that have
        /// not yet been converted are not included.
        /// </summary>
        public List<int> GetCurrentExpandedWildsPositions()
        {
            List<int> wildsReelsIndex = new List<int>();
            foreach (SlidingWildView wild in slidingWildsOrderedCollection)
            {
                wildsReelsIndex.Add(wild.CurrentReelIndex);
            }

            return wildsReelsIndex;
        }

        #endregion Public Methods


        #region Private Methods

        private void SetupExpandingWilds()
        {
            expandingWildContainerPM.ExpandWildAtPosition += OnExpandWildAtPosition;
            expandingWildContainerPM.ClearExpandedWilds += OnClearWilds;
        }

        private void SetupSlidingWilds()
        {
            slidingWildContainerPM.OnSlideWildsRequested += OnSlideAllWildsRequested;
        }

        /// <summary>
        /// Each request creates a new view, even for a coordinate already shown, and marks it
        /// unfinished so AreAllWildsExpanded waits for it.
        /// </summary>
        private void OnExpandWildAtPosition(Vector2 reelCoordToShowWild)
        {
            var view = expandingWildFactory.Create();

            expandingWildsCompleted[view] = false;
            view.ExpansionCompleted += OnExpansionCompleted;
            view.ShowAtPosition(reelCoordToShowWild);

            // The stopped tile under the wild is made visible with its show flag cleared. The flag
            // is set back on wild-symbol tiles once every expansion completes.
            var tileViewAtLastReel = visibleStoppedTilesModel.GetTileForCoord(reelCoordToShowWild);
            tileViewAtLastReel.Visible(true);
            tileViewAtLastReel.TileAnimator.Animator.SetBool(tileShowParameter, false);
        }

        private void OnExpansionCompleted(ExpandingWildView view)
        {
            // Unsubscribing first means this handler runs at most once per view.
            view.ExpansionCompleted -= OnExpansionCompleted;
            expandingWildsCompleted[view] = true;

            if (AreAllWildsExpanded())
            {
                // Only the view that completes last gets this far, and tiles on every expanded
                // wild's reel have their show flag restored.
                var expandedViews = ExpandingWildViews;
                // The model is notified before the tile flags are restored. The views were
                // captured just above, so the loop is unaffected if this call changes the
                // dictionary.
                expandingWildContainerPM.AllWildsHaveExpanded();

                foreach (ExpandingWildView expandedView in expandedViews)
                {
                    var tileViews = visibleStoppedTilesModel.GetTilesOnReel(expandedView.ReelIndex);
                    for (int i = 0; i < tileViews.Count; i++)
                    {
                        var tile = tileViews[i];

                        // Only tiles on that reel showing the configured wild symbol get the show
                        // flag back.
                        if (tile.SymbolId == expandingWildVO.wildSymbolID)
                        {
                            tile.TileAnimator.Animator.SetBool(tileShowParameter, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An empty dictionary counts as all expanded.
        /// </summary>
        private bool AreAllWildsExpanded()
        {
            foreach (bool expanded in expandingWildsCompleted.Values)
            {
                if (!expanded)
                {
                    return false;
                }
            }

            return true;
        }

        private void DestroyAllExpandedWilds()
        {
            foreach (ExpandingWildView view in expandingWildsCompleted.Keys)
            {
                // This calls the view's own Destroy method with true, not Unity's static
                // Object.Destroy.
                view.Destroy(true);
            }

            expandingWildsCompleted.Clear();
        }

        private void DestroyAllSlidingWilds()
        {
            slidingWildsMarkedForRemoval.Clear();
            slidingWildsOrderedCollection.Clear();
            
            // Each sliding view lives on a former expanding wild's GameObject, so destroying that
            // object removes everything on it.
            foreach (SlidingWildView view in slidingWildsCompletedMap)
            {
                Destroy(view.gameObject);
            }

            slidingWildsCompletedMap.Clear();
        }

        private void OnClearWilds()
        {
            DestroyAllExpandedWilds();
            DestroyAllSlidingWilds();
            
            // An empty list tells the model that no reel is occupied by a wild.
            expandingWildContainerPM.UpdateReelsCurrentlyOccupied(new List<int>());
        }

        private void OnSlideAllWildsRequested()
        {
            // The conversion must run before the clear, because it iterates the expanding
            // dictionary's keys.
            ReplaceExpandedWildsWithSlidingWilds();
            expandingWildsCompleted.Clear();
            
            SortSlidingWildsListByXPos();
            
            // With nothing to slide, no slide-complete event would ever arrive, so the model is
            // told at once.
            if (slidingWildsOrderedCollection.Count == 0)
            {
                slidingWildContainerPM.NotifyAllSlidesComplete();
                return;
            }
            
            StartSlidingAllSlidingWildViews();
        }
        
        private void ReplaceExpandedWildsWithSlidingWilds()
        {
            foreach (ExpandingWildView view in expandingWildsCompleted.Keys)
            {
                // The sliding component goes onto the expanding view's own GameObject, which keeps
                // its position, and is initialised with the same reel index.
                SlidingWildView slidingWildView = instantiator.InstantiateComponent<SlidingWildView>(view.gameObject);
                slidingWildView.Initialise(view.ReelIndex);
                slidingWildView.OnWildLeavesGrid += OnWildLeavesGrid;
                
                // Destroys only the ExpandingWildView component. The GameObject stays and now
                // carries the sliding view.
                Destroy(view);
                slidingWildsOrderedCollection.Add(slidingWildView);
            }
        }
        
        private void StartSlidingAllSlidingWildViews()
        {
            // The delay grows with position: with a DelayBetweenSlides of 0.2, the three leftmost
            // wilds start after 0, 0.2 and 0.4.
            for (int i = 0; i < slidingWildsOrderedCollection.Count; i++)
            {
                var view = slidingWildsOrderedCollection[i];
                // Removing the view from the completed set makes a view kept from an earlier round
                // count as unfinished again.
                slidingWildsCompletedMap.Remove(view);
                view.OnSlideComplete += OnSlidingWildCompleted;
                view.SlideWild(i * slidingWildVO.DelayBetweenSlides);
            }
        }

        private void OnSlidingWildCompleted(SlidingWildView view)
        {
            view.OnSlideComplete -= OnSlidingWildCompleted;
            slidingWildsCompletedMap.Add(view);

            // Completion is checked against the ordered list, which still includes wilds that left
            // the grid, so those must also finish their slide.
            if (AllWildsAreSlid())
            {
                OnAllSlidingWildsCompleted();
            }
        }

        private bool AllWildsAreSlid()
        {
            foreach (SlidingWildView view in slidingWildsOrderedCollection)
            {
                if (!slidingWildsCompletedMap.Contains(view))
                {
                    return false;
                }
            }

            return true;
        }

        private void OnAllSlidingWildsCompleted()
        {
            // Wilds that left the grid are removed from both collections and destroyed only now,
            // after every slide has finished, so the ordered list does not change mid-slide.
            foreach (var view in slidingWildsMarkedForRemoval)
            {
                slidingWildsCompletedMap.Remove(view);
                slidingWildsOrderedCollection.Remove(view);
                Destroy(view.gameObject);
            }
            slidingWildsMarkedForRemoval.Clear();
            
            slidingWildContainerPM.NotifyAllSlidesComplete();
            // Reports the reels of the remaining wilds, left to right, as occupied.
            expandingWildContainerPM.UpdateReelsCurrentlyOccupied(GetCurrentExpandedWildsPositions());
        }

        private void OnWildLeavesGrid(SlidingWildView view)
        {
            // Unsubscribing means each view is marked once. Its removal waits until every slide
            // has finished.
            view.OnWildLeavesGrid -= OnWildLeavesGrid;
            slidingWildsMarkedForRemoval.Add(view);
        }
        
        private void SortSlidingWildsListByXPos()
        {
            if (slidingWildsOrderedCollection.Count > 0)
            {
                // Sorts by world x in ascending order, so index 0 is the leftmost wild.
                slidingWildsOrderedCollection.Sort((a, b) =>
                {
                    var aPosition = a.transform.position;
                    return aPosition.x.CompareTo(b.transform.position.x);
                });
            }
        }

        #endregion Private Methods
    }
}
