/*
 * Presenter for the huge-win scatter reveal. Show_Anim raises ShowAnim for the view.
 * ScattersInPosition builds three awards and schedules one timed reveal per award; each reveal is
 * driven by the ticker and raises RevealScatter with reel index 1, 2 or 3. ScattersCompleted
 * detaches the ticker and raises Completed, so it pairs with a preceding ScattersInPosition.
 * Pending timers are kept in revealScatterDelays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Between.Unity;
using Raltero.Slots.Animation;
using Raltero.Slots.GameFeatures.RevealingScatter;
using Raltero.Slots.Tiles;
using Zenject;

namespace Diamond
{
    public class DiamondRevealingScatterContainerHugeWinPM : IDiamondRevealingScatterExecutorHugeWin, IDiamondRevealingScatterContainerHugeWinPM
    {
        private RevealingScatterVO revealingScatterVO;
        private ITicker ticker;
        private List<Delay> revealScatterDelays = new List<Delay>();

        private int multiplierAmount;
        private int freespinsAmount;
        private List<ITileView> scatterTiles;

        public event Action Completed;
        public event Action<Vector2, int, string> MoveScatterFromPosition;

        public event Action ShowAnim;
        public event Action<int, ScatterInfo> RevealScatter;

        [Inject]
        public void Initialize(RevealingScatterVO revealingScatterVO, ITicker ticker)
        {
            this.revealingScatterVO = revealingScatterVO;
            this.ticker = ticker;
        }
        
        public void Show_Anim()
        {
            // Raised without a null check, so a handler must be attached before this is called.
            ShowAnim.Invoke();
        }
        
        public void ShowScattersFromPosition(List<ITileView> scatterTiles, int freespinsAmount, int multiplierAmount, string symbolName)
        {
            
        }

        public void ScattersInPosition()
        {
            ticker.SecondsTicked += OnTickerUpdated;
            List<ScatterInfo> scatterInfos = GenerateScatterInfo(freespinsAmount, multiplierAmount);
            for (int i = 0; i < scatterInfos.Count; i++)
            {
                var scatterInfo = scatterInfos[i];
                // Reveals are staggered by index: with DelayBetweenReveal 0.5, the three fire
                // after 0, 0.5 and 1 seconds of ticked time.
                ScheduleScatterReveal(scatterInfo, i * revealingScatterVO.DelayBetweenReveal, i + 1);
            }
        }

        private void ScheduleScatterReveal(ScatterInfo scatterInfo, float delay, int reelIndex)
        {
            TimerTween tween = new TimerTween(delay);
            Delay viewDelay = new Delay{scatterInfo = scatterInfo, tween = tween, reelIndex = reelIndex};
            revealScatterDelays.Add(viewDelay);
            // The lambda captures this Delay value. Because Delay is a struct, Remove later finds
            // it by comparing fields.
            tween.Completed += remainingTime => { OnAlarmComplete(viewDelay); };
        }

        private void OnAlarmComplete(Delay viewDelay)
        {
            revealScatterDelays.Remove(viewDelay);
            RevealScatter?.Invoke(viewDelay.reelIndex, viewDelay.scatterInfo);
        }

        private void OnTickerUpdated(float timeElapsed)
        {
            // Iterates over a copy because a completing tween calls OnAlarmComplete, which removes
            // its entry during the loop.
            foreach (Delay delay in new List<Delay>(revealScatterDelays))
            {
                delay.tween.Update(timeElapsed);
            }
        }
        
        /// <summary>
        /// Always returns three entries: one multiplier and two spin awards that together equal
        /// freespinsAwarded. The multiplier lands at index 0 or 1, since integer Random.Range
        /// excludes its upper bound. The first spin award is drawn from 3 up to freespinsAwarded -
        /// 4 and capped at 13. For example, with 20 spins a draw of 15 becomes 13, and the other
        /// spin award gets 7.
        /// </summary>
        private List<ScatterInfo> GenerateScatterInfo(int freespinsAwarded, int multiplier)
        {
            List<ScatterInfo> scatterInfos = new List<ScatterInfo>(3);

            int multiplierIndex = UnityEngine.Random.Range(0, 2);
            int randomSpins = UnityEngine.Random.Range(3, freespinsAwarded - 3);
            randomSpins = randomSpins > 13 ? 13 : randomSpins;
            bool spinSet = false;

            for (int i = 0; i < 3; i++)
            {
                ScatterInfo info;
                if (i == multiplierIndex)
                {
                    info.AwardAmount = multiplier;
                    info.AwardType = ScatterAwardType.Multipler;
                }
                else
                {
                    info.AwardType = ScatterAwardType.Spins;
                    if (!spinSet)
                    {
                        info.AwardAmount = randomSpins;
                        spinSet = true;
                    }
                    else
                    {
                        info.AwardAmount = freespinsAwarded - randomSpins;
                    }
                }

                scatterInfos.Add(info);
            }

            return scatterInfos;
        }

        public void ScattersCompleted()
        {
            // Removes the ticker handler added in ScattersInPosition before signalling completion.
            ticker.SecondsTicked -= OnTickerUpdated;
            Completed?.Invoke();
        }

        public void SetScattersVisible()
        {
            foreach (ITileView tile in scatterTiles)
            {
                tile.Visible(true);
            }
        }

        public void Dispose()
        {
            Completed = null;
            MoveScatterFromPosition = null;
            RevealScatter = null;
            ShowAnim = null;
        }

        
        private struct Delay
        {
            public ScatterInfo scatterInfo;
            public TimerTween tween;
            public int reelIndex;
        }
    }
}
