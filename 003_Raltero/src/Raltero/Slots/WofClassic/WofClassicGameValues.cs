/*
 * Data shapes for the classic game's spin values: the wheel prizes with the total win, a single
 * wheel stop, and key names with the line count.
 */
using System.Collections.Generic;

namespace Raltero.Slots.WofClassic
{
    public class WofClassicGameValues
    {
        public List<PrizeWheelSpin> prizes
        {
            get; set;
        }

        public long? totalWin
        {
            get; set;
        }

    }

    public class PrizeWheelSpin
    {
        /// <summary>
        /// Wheel slot index; the presenter passes it to the view as the stop position.
        /// </summary>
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
