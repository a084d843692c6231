/*
 * Expands wilds reel by reel as each reel stops, and plays a trigger animation on the expanded
 * wild views. Between the reel container's Started and Completed events, it listens for every
 * reel's bounce-back start. At that moment it sends the wilds on that reel to the expanding-wild
 * container, but only when the reel holds a winning coordinate. Animate fires a trigger on each
 * view's Animator and invokes the stored callback once every triggered animator reports entering
 * its tracked state. SetView must be called before Animate, which reads the view's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.GameFeatures.ExpandingWild;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Services.Providers;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.ChristmasMagic
{
    public class ChristmasMagicExpandingWildsPresenter : IChristmasMagicExpandingWildsPresenter,
        IChristmasMagicExpandingWildsExecutor, IDisposable
    {
        private ChristmasMagicExpandingWildsView _view;
        private IReelsGridStateModel _reelGridStateModel;
        private IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private ExpandingWildVO _expandingWildConfigVO;
        private IWinDataProvider _winDataProvider;
        private IExpandingWildContainerPM _expandingWildContainerPM;
        private IReelsModel _reelsModel;
        private IReelsContainerPM _reelContainerPM;
        /// <summary>
        /// Animators triggered by the latest Animate call that have not yet reported back; the
        /// callback runs when this list empties.
        /// </summary>
        private readonly List<Animator> _animators = new List<Animator>();

        private Action _callback;

        [Inject]
        public void Init(
            IReelsGridStateModel reelGridStateModel,
            IReelsModel reelsModel,
            IVisibleStoppedTilesModel visibleStoppedTilesModel,
            ExpandingWildVO expandingWildConfigVO,
            IExpandingWildContainerPM expandingWildContainerPM,
            IWinDataProvider winDataProvider,
            IReelsContainerPM reelContainerPM
        )
        {
            _reelGridStateModel = reelGridStateModel;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
            _expandingWildConfigVO = expandingWildConfigVO;
            _expandingWildContainerPM = expandingWildContainerPM;
            _winDataProvider = winDataProvider;
            _reelsModel = reelsModel;
            _reelContainerPM = reelContainerPM;

            _reelContainerPM.Completed += OnSpinCompleted;
            _reelContainerPM.Started += OnSpinStarted;
        }

        public void SetView(ChristmasMagicExpandingWildsView view)
        {
            _view = view;
        }

        public void OnSpinStarted()
        {
            // Handlers are subscribed on every start and removed on completion, which keeps one
            // subscription per reel as long as the two events alternate.
            for (int i = 0; i < _reelsModel.GetNumberOfReels(); i++)
            {
                _reelGridStateModel.GetReelSpinEvents(i).BounceBackStarted += OnReelStop;
            }
        }

        public void OnSpinCompleted()
        {
            for (int i = 0; i < _reelsModel.GetNumberOfReels(); i++)
            {
                _reelGridStateModel.GetReelSpinEvents(i).BounceBackStarted -= OnReelStop;
            }
        }

        public void Animate(string trigger, Action callback)
        {
            // Clearing here drops tracking of animators from an earlier call, and the new callback
            // replaces the old one.
            _animators.Clear();
            _callback = callback;

            // With no views there is nothing to wait for, so the callback runs immediately.
            if (_view.ExpandingWildViews == null || _view.ExpandingWildViews.Count == 0)
            {
                _callback?.Invoke();
                return;
            }
            
            foreach (var expandingWildView in _view.ExpandingWildViews)
            {
                var animator = expandingWildView.GetComponent<Animator>();
                // Views without an Animator or without the event behaviour are skipped and are not
                // awaited.
                if (!animator) continue;
                            
                var mechanimAnimationEvent = animator.GetBehaviour<ExpandingWildAnimationEvent>();
                if (!mechanimAnimationEvent) continue;
                            
                mechanimAnimationEvent.OnStateEntered += OnAnimationCompleted;
                animator.SetTrigger(trigger);
                _animators.Add(animator);
            }
        }

        private void OnAnimationCompleted(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Unsubscribes from this animator's behaviour, so that only one state entry per
            // Animate call is counted.
            var mechanimAnimationEvent = animator.GetBehaviour<ExpandingWildAnimationEvent>();
            if (mechanimAnimationEvent)
            {
                mechanimAnimationEvent.OnStateEntered -= OnAnimationCompleted;
            }

            // For example, three triggered views call back three times, and only the third call
            // empties the list and invokes the callback.
            _animators.Remove(animator);
            if (_animators.Count == 0)
            {
                _callback?.Invoke();
            }
        }

        public void Dispose()
        {
            foreach (var trackedAnimator in _animators)
            {
                var animator = trackedAnimator.GetComponent<Animator>();
                if (!animator) continue;

                var mechanimAnimationEvent = animator.GetBehaviour<ExpandingWildAnimationEvent>();
                if (!mechanimAnimationEvent) continue;

                mechanimAnimationEvent.OnStateEntered -= OnAnimationCompleted;
            }
        }

        private void OnReelStop(int reel)
        {
            ExpandWildsOnReel(reel);
        }
        
        private void ExpandWildsOnReel(int index)
        {
            // Starts from every visible wild, then keeps only those on the stopped reel whose reel
            // also appears among the winning coordinates. Iterating backwards lets RemoveAt run
            // without skipping entries. Example: with wilds at (1,0) and (3,2), reel 1 stopping
            // and winning reels {0,1}, only (1,0) is kept.
            var wildCoords = _visibleStoppedTilesModel.GetCoordsForTilesWithSymbolID(_expandingWildConfigVO.wildSymbolID);
            var winningReelIndices = new HashSet<int>(
                _winDataProvider.GetWinningCoordinates().Select(a => (int)a.x));
            for (int i = wildCoords.Count - 1; i >= 0; i--)
            {
                Vector2 wildCoord = wildCoords[i];
                if (!winningReelIndices.Contains((int) wildCoord.x) ||
                    (int) wildCoord.x != index)
                {
                    wildCoords.RemoveAt(i);
                }
            }

            if (wildCoords.Count > 0)
            {
                _expandingWildContainerPM.ExpandWildsAtReelGridCoords(wildCoords);
            }
        }
    }
}
