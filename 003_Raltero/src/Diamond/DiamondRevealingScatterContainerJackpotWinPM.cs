/*
 * Presentation logic for the jackpot-win scatter reveal, called in a fixed order by its view.
 * ShowScattersFromPosition stores the awards and tiles, hides each tile and asks the view to fly a
 * scatter from that tile's position. Once the view reports the scatters in place,
 * ScattersInPosition builds three awards and schedules one timed reveal per award on the shared
 * ticker. ScattersCompleted detaches from the ticker and raises Completed, SetScattersVisible
 * shows the stored tiles again, and Dispose drops all subscribers.
 */
using System;
using System.Collections.Generic;
using Between.Unity;
using Raltero.Slots.Animation;
using Raltero.Slots.GameFeatures.RevealingScatter;
using Raltero.Slots.Tiles;
using UnityEngine;
using Zenject;

namespace Diamond
{ 
    public interface IDiamondRevealingScatterContainerJackpotWinPM : IDiamondRevealingScatterExecutorJackpotWin
    {
        void ScattersInPosition();
        void ScattersCompleted();
        void SetScattersVisible();

        void Dispose();
       
        event Action Completed;
        event Action<Vector2,int, string> MoveScatterFromPosition;
        event Action<int, ScatterInfo> RevealScatter;
    }
    public class DiamondRevealingScatterContainerJackpotWinPM : IDiamondRevealingScatterExecutorJackpotWin, IDiamondRevealingScatterContainerJackpotWinPM
    {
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
            // Indexes start at 1 and rise by one per tile, and the view keys its scatters by this
            // number. That lines them up with the reelIndex values of i + 1 used when reveals are
            // scheduled.
            int xPosition = 1;
            foreach (ITileView item in scatterTiles)
            {
                item.Visible(false);
                MoveScatterFromPosition?.Invoke(item.GlobalPosition, xPosition, symbolName);
                xPosition++;
            }
        }

        public void ScattersInPosition()
        {
            // This subscription drives every pending reveal timer and stays attached until
            // ScattersCompleted removes it.
            ticker.SecondsTicked += OnTickerUpdated;

            var scatterInfos = GenerateScatterInfo(freespinsAmount, multiplierAmount);
            for (int i = 0; i < scatterInfos.Count; i++)
            {
                var scatterInfo = scatterInfos[i];
                // Reveals are staggered by index. With a DelayBetweenReveal of 0.5, the three
                // timers fire at 0, 0.5 and 1.0 seconds for reels 1, 2 and 3.
                ScheduleScatterReveal(scatterInfo, i * revealingScatterVO.DelayBetweenReveal, i + 1);
            }
        }

        private void ScheduleScatterReveal(ScatterInfo scatterInfo, float delay, int reelIndex)
        {
            var timerTween = new TimerTween(delay);
            var viewDelay = new Delay();
            viewDelay.scatterInfo = scatterInfo;
            viewDelay.tween = timerTween;
            viewDelay.reelIndex = reelIndex;
            revealScatterDelays.Add(viewDelay);
            timerTween.Completed += (remainingTime) =>OnAlarmComplete(viewDelay);
        }

        void OnAlarmComplete(Delay viewDelay)
        {
            // List.Remove matches the struct by field-wise equality, and the distinct TimerTween
            // reference keeps the entries apart.
            revealScatterDelays.Remove(viewDelay);
            RevealScatter?.Invoke(viewDelay.reelIndex, viewDelay.scatterInfo);
        }

        private void OnTickerUpdated(float timeElapsed)
        {
            // The loop walks a copy because a completing tween calls OnAlarmComplete, which
            // removes its entry from the live list during the loop.
            foreach(Delay viewDelay in new List<Delay>(revealScatterDelays))
            {
                viewDelay.tween.Update(timeElapsed);
            }
        }

        private struct Delay
        {
            public ScatterInfo scatterInfo;
            public TimerTween tween;
            public int reelIndex;
        }

        private List<ScatterInfo> GenerateScatterInfo(int freespinsAwarded, int multiplier)
        {
            var awards = new List<ScatterInfo>(3);
            // Unity's integer Range excludes the maximum, so the multiplier lands on scatter 0 or
            // 1 and never on the last one.
            int multiplierScatterIndex = UnityEngine.Random.Range(0, 2);
            // The first spins scatter gets a random share capped at 13, and the other spins
            // scatter gets the rest, so the two always add up to freespinsAwarded. For example,
            // with 20 awarded, a roll of 15 is capped to 13, which leaves 7.
            int freeSpinAward = UnityEngine.Random.Range(3, freespinsAwarded - 3);
            freeSpinAward = freeSpinAward > 13 ? 13 : freeSpinAward;
            bool spinsIsAlreadyDefined = false;
            for(int i = 0; i < 3; i++)
            {
                var awardInfo = new ScatterInfo();
                if(i == multiplierScatterIndex) 
                {
                    awardInfo.AwardAmount = multiplier;
                    awardInfo.AwardType = ScatterAwardType.Multipler;
                }
                else 
                {
                    awardInfo.AwardType = ScatterAwardType.Spins;
                    if (!spinsIsAlreadyDefined)
                    {
                        awardInfo.AwardAmount = freeSpinAward;
                        spinsIsAlreadyDefined = true;
                    }
                    else
                    {
                        awardInfo.AwardAmount = freespinsAwarded - freeSpinAward;
                    }
                }
                awards.Add(awardInfo);
            }

            return awards;
        }

        public void ScattersCompleted()
        {
            ticker.SecondsTicked -= OnTickerUpdated;
            Completed?.Invoke();
        }

        public void SetScattersVisible()
        {
            // This uses the tiles stored by ShowScattersFromPosition, so that call has to come
            // first.
            foreach (ITileView item in scatterTiles)
            {
                item.Visible(true);
            }
        }

        public void Dispose()
        {
            // Setting each event to null drops every subscriber at once, including the view's
            // handlers.
            Completed = null;
            MoveScatterFromPosition = null;
            RevealScatter = null;
        }

        public event Action Completed;
        public event Action<Vector2, int, string> MoveScatterFromPosition;
        public event Action<int, ScatterInfo> RevealScatter;

        //Private fields..
        private RevealingScatterVO revealingScatterVO;
        private ITicker ticker;
        private int multiplierAmount;
        private int freespinsAmount;
        private List<ITileView> scatterTiles;
        private List<Delay> revealScatterDelays = new List<Delay>();
    }
}
