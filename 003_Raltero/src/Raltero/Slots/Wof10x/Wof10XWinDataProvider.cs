/*
 * Caches win data for the current spin. On each spin result it passes the win lines through an
 * optional postprocess delegate and stores them. It then builds a deduplicated list of all winning
 * tile coordinates, which the getters return until the next result arrives.
 */
using Raltero.Slots.Bets;
using Raltero.Slots.Features.Tiles.Features.Services.Providers;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Slots.WinPresentation.Features.BigWin;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Wof10x
{
    public class Wof10XWinDataProvider : IWof10XWinDataProvider
    {
        private WinLineVO[] _currentWinLines;
        private Vector2[] _currentWinningCoordinates;

        private readonly WinDataPostprocess _winDataPostprocess;
        public Wof10XWinDataProvider(SpinResultReceivedSignal spinResultReceivedSignal, IBetModel betModel, IBigWinConfigModel bigWinConfigModel, [InjectOptional] WinDataPostprocess winDataPostprocess)
        {
            // Without an injected postprocess, the identity function keeps win lines as received.
            _winDataPostprocess = winDataPostprocess ?? new WinDataPostprocess(DefaultWinDataPostprocess);
            // Subscribes in the constructor, so the getters return null until the first spin
            // result.
            spinResultReceivedSignal.Event += OnSpinResultReceived;
        }

        private static WinLineVO[] DefaultWinDataPostprocess(WinLineVO[] winLineVos)
        {
            return winLineVos;
        }

        private void OnSpinResultReceived(SpinResultVO spinResultVO)
        {
            _currentWinLines = _winDataPostprocess(spinResultVO.WinData.WinLines);
            CalculateWinningSymbolsList();
        }

        /// <summary>
        /// Merges every line's coordinates in first-seen order without duplicates. Example:
        /// (0,1),(1,1) and (1,1),(2,0) give (0,1),(1,1),(2,0). Each Contains check is linear, so
        /// the work grows with the square of the coordinate count.
        /// </summary>
        private void CalculateWinningSymbolsList()
        {
            List<Vector2> winCoordinates = new List<Vector2> { };
            foreach (var winline in _currentWinLines)
            {
                UnityEngine.Debug.LogError($"{winline.SymbolID} | {winline.WinsInARow} {winline.PaylineID}");
                foreach (var coords in winline.WinCoordinates)
                {
                    if (!winCoordinates.Contains(coords))
                        winCoordinates.Add(coords);
                }
            }
            _currentWinningCoordinates = winCoordinates.ToArray();
        }

        public WinLineVO[] GetWinLines()
        {
            return _currentWinLines;
        }

        public Vector2[] GetWinningCoordinates()
        {
            UnityEngine.Debug.LogError("<><><>GetWinningCoordinates<><><><><><><><><><><><><><><><><><><><");
            return _currentWinningCoordinates;   
        }
    }
}
