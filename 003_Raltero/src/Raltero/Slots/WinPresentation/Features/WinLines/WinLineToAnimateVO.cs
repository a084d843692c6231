/*
 * Carries one win line's data to the animation loop. Every field is set once in the constructor
 * and read through getters. The list and array are stored and returned as the same references, so
 * a change made through one holder is seen by all of them.
 */
using System.Collections.Generic;
using Raltero.Slots.Tiles;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    /// <summary>
    /// One win line ready to animate: its tiles, their world positions and what the loop shows with it.
    /// </summary>
    public class WinLineToAnimateVO
    {
        private readonly List<ITileView> _winLine;
        private readonly Vector2[] _worldCoords;
        private readonly bool _shouldHaveDarkOverlay;
        private readonly long _win;
        private readonly int _winningType;
        private readonly int _numberOfWays;

        /// <summary>
        /// No argument is checked, so nulls are stored exactly as given.
        /// </summary>
        public WinLineToAnimateVO(List<ITileView> winLine, Vector2[] worldCoords, bool shouldHaveDarkOverlay, long win, int winningType, int numberOfWays)
        {
            _winLine = winLine;
            _worldCoords = worldCoords;
            _shouldHaveDarkOverlay = shouldHaveDarkOverlay;
            _win = win;
            _winningType = winningType;
            _numberOfWays = numberOfWays;
        }

        public List<ITileView> WinLine => _winLine;

        public Vector2[] WorldCoords => _worldCoords;

        public bool ShouldHaveDarkOverlay => _shouldHaveDarkOverlay;

        public long Win => _win;

        public int WinningType => _winningType;

        public int NumberOfWays => _numberOfWays;
    }
}
