/*
 * Describes one winning combination: symbol, payline, covered grid coordinates, win value, run
 * length, ways count, winning type and jackpot flag. The fields are set only by the constructors,
 * and the coordinate array is handed out as a copy. A copy constructor rebuilds a line with
 * different coordinates. CalculatedWays derives a ways count from the coordinates themselves,
 * independent of the stored Ways.
 */
using System.Linq;
using UnityEngine;

namespace Raltero.Slots.Services.SpinService.Data
{
    public class WinLineVO
    {
        private Vector2[] winCoordinates;
        private string symbolID;
        private string paylineID;
        private long winValue;
        private int winsInARow;
        private int ways;
        private int winningType;
        private bool isJackpot;

        /// <summary>
        /// Leaves winningType at 0.
        /// </summary>
        public WinLineVO(string symbolID, string paylineID, Vector2[] winCoordinates, long winValue, int winsInARow,
            int ways = 1, bool isJackpot = false)
        {
            this.symbolID= symbolID;
            this.paylineID = paylineID;
            this.winCoordinates = winCoordinates;
            this.winValue = winValue;
            this.winsInARow = winsInARow;
            this.ways = ways;
            this.isJackpot = isJackpot;
        }

        public WinLineVO(string symbolID, string paylineID, Vector2[] winCoordinates, long winValue, int winsInARow,
    int winningType, int ways = 1, bool isJackpot = false)
        {
            this.symbolID = symbolID;
            this.paylineID = paylineID;
            this.winCoordinates = winCoordinates;
            this.winValue = winValue;
            this.winsInARow = winsInARow;
            this.ways = ways;
            this.winningType = winningType;
            this.isJackpot = isJackpot;
        }

        /// <summary>
        /// Keeps every field of the source except the coordinates; IsScatterOutcome is not copied
        /// and starts false.
        /// </summary>
        public WinLineVO(WinLineVO winLineVo, Vector2[] newWinCoordinates)
        {
            this.symbolID = winLineVo.symbolID;
            this.paylineID = winLineVo.paylineID;
            this.winCoordinates = newWinCoordinates;
            this.winValue = winLineVo.winValue;
            this.winsInARow = winLineVo.winsInARow;
            this.ways = winLineVo.ways;
            this.winningType = winLineVo.winningType;
            this.isJackpot = winLineVo.isJackpot;
        }

        public long WinValue
        {
            get
            {
                return winValue;
            }
        }

        public Vector2[] WinCoordinates
        {
            get
            {
                // Vector2 is a struct, so the cloned array is fully independent of the stored one.
                return (Vector2[]) winCoordinates.Clone();
            }
        }

        public int WinningType
        {
            get
            {
                return winningType;
            }
        }

        public int Ways
        {
            get
            {
                return ways;
            }
        }

        public string PaylineID
        {
            get
            {
                return paylineID;
            }
        }

        public string SymbolID
        {
            get
            {
                return symbolID;
            }
        }

        public int WinsInARow
        {
            get
            {
                return winsInARow;
            }
        }

        public bool IsJackpot
        {
            get
            {
                return isJackpot;
            }
        }

        public int CalculatedWays
        {
            get
            {
                // Groups coordinates by x, counts the entries in each group and multiplies the
                // counts: (0,0),(0,2),(1,1),(2,0),(2,1) gives 2*1*2 = 4. An empty coordinate array
                // makes Aggregate throw.
                return WinCoordinates.ToLookup(x => x.x, y => y.y).Select(x => x.Count()).Aggregate((all, next) => all * next);
            }
        }

        /// <summary>
        /// Settable only from outside; no constructor sets it.
        /// </summary>
        public bool IsScatterOutcome { get; set; }

        public override string ToString()
        {
            string coordinateOutcomes = "";
            // Coordinate pairs are concatenated with no separator between them.
            foreach (Vector2 winCoordinate in winCoordinates)
            {
                coordinateOutcomes = coordinateOutcomes + "(" + winCoordinate.x + "," + winCoordinate.y + ")";
            }

            // Jackpot lines differ only by the word Jackpot in the prefix, e.g. "WinLine (L1 - A):
            // (0,0)(1,1)".
            if (!isJackpot)
            {
                return "WinLine (" + PaylineID + " - " + SymbolID + "): " + coordinateOutcomes;
            }

            return "WinLine Jackpot (" + PaylineID + " - " + SymbolID + "): " + coordinateOutcomes;
        }
    }
}
