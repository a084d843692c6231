/*
 * Derives win data from each spin result. OnSpinResultReceived stores the total win and the raw
 * win lines, then runs the lines through an optional postprocess. It keeps a running win across
 * tumbling and free-spins results, collects the distinct winning coordinates, and then raises
 * WinDataUpdated. Getters and the big-win check read this cached state, and the save and restore
 * methods let a task sequence stash the win lines and bring them back.
 */
using System;
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Logging;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Slots.WinPresentation.Features.BigWin;
using System.Collections.Generic;
using Newtonsoft.Json.Aot;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Services.Providers
{
    public class WinDataProviderDelegates
    {
        public delegate void SaveTotalWin();

        [SPKTask("SaveCurrentWinLines")]
        public delegate void SaveCurrentWinLines();

        [SPKTask("RestoreSavedWinLines")]
        public delegate void RestoreSavedWinLines();
    }

    public class WinDataProvider : IWinDataProvider, IDisposable
    {
        private SpinResultReceivedSignal spinResultReceivedSignal;
        private IBetModel betModel;
        private IBigWinConfigModel bigWinConfigModel;

        /// <summary>
        /// Lines exactly as the server sent them, kept alongside the postprocessed lines that
        /// GetWinLines returns.
        /// </summary>
        private WinLineVO[] _winLinesBeforePostProcess;
        private WinLineVO[] currentWinLines;
        private Vector2[] currentWinningCoordinates;
        private WinLineVO[] savedWinLines;

        private WinDataPostprocess _winDataPostprocess;

		public event Action WinDataUpdated;
        public long TotalWin { get; set; }
        public long SavedTotalWin { get; set; }
        public bool TumblingOcurrs { get; private set; }
        public long AcummulatedTumblingWin { get; private set; }

        /// <summary>
        /// Returns false when no tiers are configured. Otherwise it compares the win multiple with
        /// the first tier: a win of 1500 on a bet of 100 is 15, which is a big win if that tier's
        /// value is at most 15.
        /// </summary>
        public bool HasBigWin => bigWinConfigModel.BigWinTiers.Count > 0 && GetWinAsMultipleOfBet() >= bigWinConfigModel.BigWinTiers[0].Value;

        public WinDataProvider(SpinResultReceivedSignal spinResultReceivedSignal, IBetModel betModel, IBigWinConfigModel bigWinConfigModel, [InjectOptional]WinDataPostprocess winDataPostprocess)
        {
            this.spinResultReceivedSignal = spinResultReceivedSignal;
            this.betModel = betModel;
            this.bigWinConfigModel = bigWinConfigModel;
            // Without an injected postprocess, the lines pass through unchanged.
            _winDataPostprocess = winDataPostprocess ?? DefaultWinDataPostprocess;
            spinResultReceivedSignal.Event += OnSpinResultReceived;
        }

        private static WinLineVO[] DefaultWinDataPostprocess(WinLineVO[] winLineVos)
        {
            return winLineVos;
        }

        void OnSpinResultReceived(SpinResultVO spinResultVO)
        {
            TotalWin = spinResultVO.WinData.TotalWin;
            _winLinesBeforePostProcess = spinResultVO.WinData.WinLines;
            currentWinLines = _winDataPostprocess.Invoke(spinResultVO.WinData.WinLines);
            TumblingOcurrs = spinResultVO.WinData.TumblingOccurs;
            // Tumbling or free-spins results add to the running sum, so wins of 50 then 30 give
            // 80. The first other result resets it to 0 without adding its own win. The analytics
            // copy is not reset here, only by ResetAnalyticsAccumulatedTumblingWin.
            if(TumblingOcurrs || spinResultVO.GameState == GameModeEnum.FREESPINS.ToString())
            {
                AcummulatedTumblingWin += TotalWin;
                AnalyticsAccumulatedTumblingWin = AcummulatedTumblingWin;
            }
            else {
                AcummulatedTumblingWin = 0;
            }
            
            // Coordinates are recomputed before listeners are notified, so handlers see the new
            // set.
            CalculateWinningSymbolsList();
            UpdateSubscribers();
        }

        public long AnalyticsAccumulatedTumblingWin { get; set; }
        /// <summary>
        /// Keeps each coordinate once, in first-seen order. The list lookup makes this quadratic in
        /// the number of coordinates.
        /// </summary>
        private void CalculateWinningSymbolsList()
        {
            List<Vector2> winningCoordinates = new List<Vector2>();

            foreach (var winningLine in currentWinLines)
            {
                foreach (var winningCoordinate in winningLine.WinCoordinates)
                {
                    if (!winningCoordinates.Contains(winningCoordinate))
                    {
                        winningCoordinates.Add(winningCoordinate);
                    }
                }
            }

            currentWinningCoordinates = winningCoordinates.ToArray();
        }

        void UpdateSubscribers()
        {
			WinDataUpdated?.Invoke();
        }

        public void ResetAnalyticsAccumulatedTumblingWin()
        {
            AnalyticsAccumulatedTumblingWin = 0;
        }

        public WinLineVO[] GetWinLines()
        {
            return currentWinLines;
        }

        public WinLineVO[] GetWinLinesBeforePostProcess()
        {
            return _winLinesBeforePostProcess;
        }

        public int GetWinLineCount()
        {
            return currentWinLines.Length;
        }

        public Vector2[] GetWinningCoordinates()
        {
            return currentWinningCoordinates;
        }

        public bool HasWin()
        {
            return (currentWinLines != null && currentWinLines.Length > 0);
        }

        public float GetWinAsMultipleOfBet()
        {
            // Uses float division, so 500 over a bet of 100 gives 5. A zero bet yields infinity,
            // or NaN when the win is also zero.
            return TotalWin / (float)betModel.CurrentTotalBet;
        }

        public void SaveTotalWin()
        {
            SavedTotalWin = TotalWin;
            Log.DEBUG("Saving Total Win : " + SavedTotalWin);
        }

        public void SaveCurrentWinLines()
        {
            savedWinLines = currentWinLines;
        }

        /// <summary>
        /// Restoring swaps only the line array: winning coordinates are not recomputed and no
        /// update is raised. Before any save, it sets the lines to null.
        /// </summary>
        public void RestoreSavedWinLines()
        {
            currentWinLines = savedWinLines;
        }

        public int GetWinWaysTotal()
        {
            var total = 0;
            currentWinLines.ForEach( currentWinLine =>
            {
                total += currentWinLine.Ways;
            });
            return total;
        }

        public void Dispose()
        {
            spinResultReceivedSignal.Event -= OnSpinResultReceived;
            WinDataUpdated = null;
        }
    }

}
