/*
 * Fixed summary of one win line for the toaster highlight: symbol, payout and payline id from the
 * WinLineVO, plus two counts derived from the columns (x) of its win coordinates. Both counts walk
 * the coordinates in order. They expect the coordinates grouped by column and starting at column
 * 0.
 */
using Raltero.Slots.Services.SpinService.Data;
using UnityEngine;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom
{
    public class ToasterHighlightConfigVO
    {
        public readonly string _symbolID;
        public readonly long _payout;
        public readonly int _frequency;
        public readonly int _ways;
        public readonly string _paylineID;

        public ToasterHighlightConfigVO(WinLineVO winLineVO)
        {
            _symbolID = winLineVO.SymbolID;
            _payout = winLineVO.WinValue;
            _frequency = calculateFreq(winLineVO);
            _ways = calculateWays(winLineVO);
            _paylineID = winLineVO.PaylineID;
        }

        /// <summary>
        /// Counts column changes plus one. Columns 0,0,1,2 change twice, giving 3. An empty array
        /// gives 1.
        /// </summary>
        private int calculateFreq(WinLineVO winLineVO)
        {
            Vector2[] coordinates = winLineVO.WinCoordinates;
            int colValue = 0;
            int frequency = 1;

            for (int i = 0; i < coordinates.Length; i++)
            {
                if (coordinates[i].x != colValue)
                {
                    colValue = (int)coordinates[i].x;
                    frequency++;
                }
             }
            return frequency;
        }

        /// <summary>
        /// Multiplies the number of positions in each column. Columns 0,0,1,1,1,2 give 2×3×1 = 6.
        /// If the first coordinate is not in column 0, the first multiplier is zero and the result
        /// is 0.
        /// </summary>
        private int calculateWays(WinLineVO winLineVO)
        {
            Vector2[] coordinates = winLineVO.WinCoordinates;
            int colValue = 0;
            int localWaysCount = 0;
            int totalWaysCount = 1;

            for (int i = 0; i < coordinates.Length; i++)
            {
                if (coordinates[i].x == colValue)
                {
                    localWaysCount++;

                    if(i == coordinates.Length -1)
                    {
                        // The last column is multiplied here, because no later column change would
                        // include it.
                        totalWaysCount = totalWaysCount * localWaysCount;
                    }
                }
                else
                {
                    colValue = (int)coordinates[i].x;
                    totalWaysCount = totalWaysCount * localWaysCount;
                    localWaysCount = 1;
                }
            }
            return totalWaysCount;
        }
    }
}
