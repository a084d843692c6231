/*
 * Immutable payload the loop presenter sends to the view. It carries the win lines to cycle
 * through, the multiplier tiles added to each line, the tile width and height, and whether to play
 * only once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    public class AnimateWinLineRequestedVO
    {
        private readonly List<WinLineToAnimateVO> _baseWinLines;
        private  readonly WinLineToAnimateVO _multipliers;
        private readonly Vector2 _tileInfo;
        /// <summary>
        /// When true, the view plays each line once and then reports completion. When false, it
        /// loops.
        /// </summary>
        private readonly bool _single;
        
        public AnimateWinLineRequestedVO(List<WinLineToAnimateVO> baseWinlines, WinLineToAnimateVO multipliers, Vector2 tileInfo, bool single)
        {
            _baseWinLines = baseWinlines;
            _multipliers = multipliers;
            _tileInfo = tileInfo;
            _single = single;
        }

        public List<WinLineToAnimateVO> BaseWinLines => _baseWinLines;

        public WinLineToAnimateVO Multipliers => _multipliers;

        public Vector2 TileInfo => _tileInfo;
        
        public bool Single => _single;
    }
}
