/*
 * Sets the order and timing of the scatter reveal and passes each step to a view through events.
 * ShowScattersFromPosition stores the award values and tiles, hides the tiles and raises
 * MoveScatterFromPosition once per tile, with indices counting up from 1. When the view then calls
 * ScattersInPosition, three awards are generated and each reveal gets its own TimerTween. One
 * ticker subscription advances all the timers, and RevealScatter fires as each timer ends.
 * ScattersCompleted removes the ticker subscription and raises Completed; SetScattersVisible shows
 * the stored tiles again, and Dispose clears every event.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Animation;
using Raltero.Slots.GameFeatures.RevealingScatter;
using Raltero.Slots.Tiles;
using UnityEngine;
using Zenject;
using Between.Unity;
using Symbols = Raltero.Slots.ConfigurationIndependent.PlutoGameValues.Symbols;

namespace Diamond
{
    public class DiamondRevealingScatterContainerPM : IDiamondRevealingScatterExecutor, IDiamondRevealingScatterContainerPM
    {
        // PM
        public event Action Completed;
        private RevealingScatterVO revealingScatterVO;
        private ITicker ticker;
        private int multiplierAmount;
        private int freespinsAmount;
        private List<ITileView> scatterTiles;

        // VM
        public event Action<Vector2, int, string> MoveScatterFromPosition;
        public event Action<int, ScatterInfo> RevealScatter;
        /// <summary>
        /// Pairs a pending reveal with its timer. Because this is a struct, a copy compares equal
        /// to the stored entry field by field, which lets OnAlarmComplete remove the entry using
        /// the copy its lambda captured.
        /// </summary>
        private struct Delay
        {
            public ScatterInfo scatterInfo;
            public TimerTween tween;
            public int reelIndex;
        }

        private List<Delay> revealScatterDelays = new List<Delay>();

        [Inject]
        public void Initialize(RevealingScatterVO revealingScatterVO, ITicker ticker)
        {
            this.revealingScatterVO = revealingScatterVO;
            this.ticker = ticker;
        }

        public void ShowScattersFromPosition(List<ITileView> scatterTiles, int freespinsAmount, int multiplierAmount, string symbolName)
        {
            this.freespinsAmount = freespinsAmount;
            this.multiplierAmount = multiplierAmount;
            this.scatterTiles = scatterTiles;

            int reelIndex = 1;          // NOTE: Add 1, Scatter will show near to reelIndex - 1

            foreach (var scatterTile in scatterTiles)
            {
                scatterTile.Visible(false);
                if (MoveScatterFromPosition != null)
                    MoveScatterFromPosition.Invoke(scatterTile.GlobalPosition, reelIndex, symbolName);
                reelIndex++;
            }
        }

        public void ScattersInPosition()
        {
            ticker.SecondsTicked += OnTickerUpdated;

            List<ScatterInfo> orderedList = GenerateScatterInfo(freespinsAmount, multiplierAmount);

            for (int i = 0; i < orderedList.Count; i++)
            {
                var scatterInfo = orderedList[i];
                // Reveals are spaced by DelayBetweenReveal and go to indices 1, 2 and 3; with a
                // delay of 0.5 they fire at 0, 0.5 and 1.0 seconds. These indices match the ones
                // ShowScattersFromPosition sent when it was given three tiles.
                ScheduleScatterReveal(scatterInfo, i * revealingScatterVO.DelayBetweenReveal, i + 1);
            }
        }

        private void ScheduleScatterReveal(ScatterInfo scatterInfo, float delay, int reelIndex)
        {
            Delay viewDelay;
            var tween = new TimerTween(delay);
            viewDelay.scatterInfo = scatterInfo;
            viewDelay.tween = tween;
            viewDelay.reelIndex = reelIndex;
            revealScatterDelays.Add(viewDelay);
            // The timer advances only through OnTickerUpdated, so this fires only after
            // ScattersInPosition has subscribed to the ticker.
            tween.Completed += (remainingTime) => OnAlarmComplete(viewDelay);
        }

        private void OnAlarmComplete(Delay viewDelay)
        {
            revealScatterDelays.Remove(viewDelay);

            if (RevealScatter != null)
                RevealScatter.Invoke(viewDelay.reelIndex, viewDelay.scatterInfo);
        }

        private void OnTickerUpdated(float timeElapsed)
        {
            // Iterates over a copy because a finishing tween calls OnAlarmComplete, which removes
            // from revealScatterDelays; changing the list inside its own foreach would throw.
            List<Delay> tempList = new List<Delay>(revealScatterDelays);

            foreach (var delay in tempList)
            {
                delay.tween.Update(timeElapsed);
            }
        }

        /// <summary>
        /// Builds exactly three awards: one multiplier at slot 0 or 1 (integer Random.Range
        /// excludes its upper bound) and two spin awards that add up to freespinsAwarded. The first
        /// spin award is drawn from 3 up to freespinsAwarded - 4 and capped at 13, and the second
        /// gets the rest. For 20 spins, a draw of 16 is capped to 13, giving 13 and 7; if the
        /// multiplier lands at slot 1, the result is 13 spins, the multiplier, then 7 spins.
        /// </summary>
        private List<ScatterInfo> GenerateScatterInfo(int freespinsAwarded, int multiplier)
        {
            List<ScatterInfo> scatterInfos = new List<ScatterInfo>(3);
            int positionForMultiplier = UnityEngine.Random.Range(0, 2);
            int freespinsAmountForLeft = UnityEngine.Random.Range(3, freespinsAwarded - 3);
            freespinsAmountForLeft = freespinsAmountForLeft > 13 ? 13 : freespinsAmountForLeft;
            bool freespinsIsSetup = false;
            for (int i = 0; i < 3; i++)
            {
                ScatterInfo scatterInfo;
                if (i == positionForMultiplier)
                {
                    scatterInfo.AwardAmount = multiplier;
                    scatterInfo.AwardType = ScatterAwardType.Multipler;
                }
                else
                {
                    scatterInfo.AwardType = ScatterAwardType.Spins;
                    if(!freespinsIsSetup)
                    {
                        scatterInfo.AwardAmount = freespinsAmountForLeft;
                        freespinsIsSetup = true;
                    }
                    else
                    {
                        scatterInfo.AwardAmount = freespinsAwarded - freespinsAmountForLeft;
                    }
                }

                scatterInfos.Add(scatterInfo);
            }

            return scatterInfos;
        }

        public void ScattersCompleted()
        {
            // Removing the subscription here stops the reveal timers from advancing after the
            // sequence has ended.
            ticker.SecondsTicked -= OnTickerUpdated;

            if (Completed != null)
                Completed.Invoke();
        }

        public void SetScattersVisible()
        {
            foreach (var scatterTile in scatterTiles)
            {
                scatterTile.Visible(true);
            }
        }

        public void Dispose()
        {
            Completed = null;
            MoveScatterFromPosition = null;
            RevealScatter = null;
        }
    }
}
