/*
 * Bundles a spin's winning lines with its total win and can list every winning grid position once.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Raltero.Slots.Services.SpinService.Data
{
    public class WinDataVO
    {
        private WinLineVO[] winLines;
        private long totalWin;

        public WinDataVO(WinLineVO[] winLines, long totalWin)
        {
            this.winLines = winLines;
            this.totalWin = totalWin;
        }

        public WinLineVO[] WinLines
        {
            get
            {
                // Copies the array only; the WinLineVO objects inside are shared.
                return (WinLineVO[])winLines.Clone();
            }
        }

        public long TotalWin
        {
            get
            {
                return totalWin;
            }
        }

        public bool TumblingOccurs { get; set; }

        public List<Vector2> GetAllWinCoords()
        {
            // Equal coordinates from different lines collapse, e.g. lines covering (0,1),(1,1) and
            // (1,1),(2,1) yield three positions.
            return WinLines.SelectMany(x => x.WinCoordinates).Distinct().ToList();
        }
    }
}
