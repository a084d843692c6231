/*
 * Data shapes for the classic wheel's prize spins and total win, plus the key names and a line
 * count of 5.
 */
using Raltero.Slots.Services.SpinService.Data;
using System.Collections.Generic;

namespace Raltero.Slots.Wof10x
{
    public class WofClassicGameValues
    {
        public List<PrizeWheelSpin> prizes { get; set;}
        /// <summary>
        /// Nullable, so a missing total win stays distinct from zero.
        /// </summary>
        public long? totalWin { get; set;}
    }

    public class PrizeWheelSpin
    {
        public int id;
        public long prize;
    }

    public class WofClassicValues
    {
        public static readonly string PRIZES = "prizes";
        public static readonly string TOTAL_WIN = "totalWin";
        public static readonly int NUMBER_OF_LINES = 5;
    }
}
