/*
 * Schedules staggered wild expansions and signals views through events.
 * ExpandWildsAtReelGridCoords skips coordinates on occupied reels and gives each new one a timer
 * that ticker updates advance; when a timer fires the tile beneath is hidden, a sound plays and
 * ExpandWildAtPosition is raised. WildsExpanded comes at once when nothing is scheduled, otherwise
 * only from AllWildsHaveExpanded. ClearAllExpandingWilds restores hidden tiles and tells views to
 * clear.
 */
using System;
using System.Collections.Generic;
using Between.Unity;
using Raltero.Slots.Animation;
using Raltero.Slots.Audio;
using Raltero.Slots.Reels.Models;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.ExpandingWild
{
    public class ExpandingWildContainerPM : IExpandingWildContainerPM, IDisposable
    {
        public event Action<Vector2> ExpandWildAtPosition;
        public event Action ClearExpandedWilds;
        public event Action WildsExpanded;

        /// <summary>
        /// Timers still waiting to fire; an entry is removed when its alarm completes.
        /// </summary>
        private List<ExpandingWildContainerPM.Delay> createViewDelays = new List<Delay>();
        /// <summary>
        /// Coordinates whose tile was hidden, so ClearAllExpandingWilds can make them visible
        /// again.
        /// </summary>
        private List<Vector2> expandedWildOrigins = new List<Vector2>();
        
        private List<int> currentlyOccupiedReels = new List<int>();
        private ExpandingWildVO expandingWildVO;
        private ITicker ticker;
        private IVisibleStoppedTilesModel visibleStoppedTileModel;
        private IAudioSources audioSources;
        private IAudioClipModel audioModel;

        [Inject]
        public void OnPostInject(
            ExpandingWildVO expandingWildVO,
            ITicker ticker,
            IVisibleStoppedTilesModel visibleStoppedTileModel,
            IAudioSources audioSources,
            IAudioClipModel audioModel)
        {
            this.expandingWildVO = expandingWildVO;
            this.ticker = ticker;
            this.visibleStoppedTileModel = visibleStoppedTileModel;
            this.audioSources = audioSources;
            this.audioModel = audioModel;
        }

        public void ExpandWildsAtReelGridCoords(List<Vector2> reelGridCoords)
        {
            // Any earlier subscription is removed first, so only one tick handler stays attached.
            ticker.SecondsTicked -= OnTickerUpdated;
            ticker.SecondsTicked += OnTickerUpdated;
            var newWildCoordsList = new List<Vector2>();
            foreach (var reelCoord in reelGridCoords)
            {
                if (!AlreadyHasExpandingWildAtPosition((int) reelCoord.x))
                {
                    newWildCoordsList.Add(reelCoord);
                }
            }

            if (newWildCoordsList.Count > 0)
            {
                for (int i = 0; i < newWildCoordsList.Count; i++)
                {
                    // Each new wild waits its index times the configured gap: with 0.5 seconds,
                    // three wilds fire at 0, 0.5 and 1.0 seconds.
                    ScheduleExpandingWild(newWildCoordsList[i], expandingWildVO.DelayBetweenExpansion*i);
                }
                // Played once per call; each expansion plays its own sound when its timer fires.
                audioSources.SoundEffects.PlayOneShot(audioModel.GetAudioClip(ExpandingWildAudio.VO_WILD));
            }
            else
            {
                // Nothing new to expand, so completion is reported straight away; the ticker stays
                // attached until AllWildsHaveExpanded or Dispose.
                WildsExpanded?.Invoke();
            }
        }

        public void AllWildsHaveExpanded()
        {
            // Not called within this class; it also stops tick processing.
            ticker.SecondsTicked -= OnTickerUpdated;
            WildsExpanded?.Invoke();
        }

        private void ScheduleExpandingWild(Vector2 reelCoord, float delay)
        {
            ExpandingWildContainerPM.Delay viewDelay;

            var alarm = new TimerTween(delay);
            viewDelay.reelCoord = reelCoord;
            viewDelay.tween = alarm;
            createViewDelays.Add(viewDelay);
            // The lambda captures this struct copy; Remove in OnAlarmComplete finds the list entry
            // by comparing fields, which include the same tween reference.
            alarm.Completed += (remainingTime) => { OnAlarmComplete(viewDelay); };
        }

        private void OnAlarmComplete(ExpandingWildContainerPM.Delay viewDelay)
        {
            createViewDelays.Remove(viewDelay);
            expandedWildOrigins.Add(viewDelay.reelCoord);

            audioSources.SoundEffects.PlayOneShot(audioModel.GetAudioClip(ExpandingWildAudio.EXPAND_WILD));
            WildExpansionStartedForReelCoord(viewDelay.reelCoord);
            ExpandWildAtPosition?.Invoke(viewDelay.reelCoord);
        }

        private void WildExpansionStartedForReelCoord(Vector2 reelCoord)
        {
            // Hides the stopped tile at the origin; ClearAllExpandingWilds makes it visible again.
            visibleStoppedTileModel.GetTileForCoord(reelCoord).Visible(false);
        }

        private void OnTickerUpdated(float timeDelta)
        {
            // Duplicate the list for iteration.
            // Avoids a possible scenario where the underlying list is updated due to an alarm completing.
            foreach (ExpandingWildContainerPM.Delay viewDelay in new List<Delay>(createViewDelays))
            {
                viewDelay.tween.Update(timeDelta);
            }
        }


        public void ClearAllExpandingWilds()
        {
            // Pending timers in createViewDelays are left running, so a wild scheduled before this
            // call can still fire afterwards and hide its tile.
            ClearExpandedWilds?.Invoke();
            foreach (var reelCoords in expandedWildOrigins)
            {
                visibleStoppedTileModel.GetTileForCoord(reelCoords).Visible(true);
            }

            expandedWildOrigins.Clear();
        }

        public void UpdateReelsCurrentlyOccupied(List<int> reels)
        {
            // The list is stored by reference, not copied, so later changes to the caller's list
            // change which reels count as occupied.
            this.currentlyOccupiedReels = reels;
        }

        private bool AlreadyHasExpandingWildAtPosition(int position)
        {
            // Only the reel column is compared, so any row on an occupied reel is skipped.
            return currentlyOccupiedReels.Contains(position);
        }


        /// <summary>
        /// Clears the subscribers of all three events and releases the ticker subscription.
        /// </summary>
        public void Dispose()
        {
            if (ticker != null)
            {
                ticker.SecondsTicked -= OnTickerUpdated;
            }
            ExpandWildAtPosition = null;
            ClearExpandedWilds = null;
            WildsExpanded = null;
        }

        private struct Delay
        {
            public TimerTween tween;
            public Vector2 reelCoord;
        }
    }
}
