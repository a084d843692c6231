/*
 * Data shapes for this game's game-specific spin values. The upper-case property names match the
 * WofVegasValues member names that the parser uses as dictionary keys, and the nullable scalars
 * allow a field to be absent. DoubleSpin and MultiPointer are the types the parser builds from the
 * raw dictionaries.
 */
using System.Collections.Generic;

namespace Games.ScriptsOnly.Scripts
{
    public class WofVegasGameValues
    {
        public int? multiplier { get; set; }
        public int? freespins { get; set; }
        public bool? hotMode { get; set; }
        public int? freespinsRemaining { get; set; }
        public long? runningTotalWin { get; set; }
        public DoubleSpin DOUBLE_SPIN { get; set; }
        public MultiPointer MULTI_POINTER { get; set; }
        public List<long> PRIZE_ENVELOPES { get; set; }
    }

    public class DoubleSpin
    {
        public int multiplierIndex;
        public long multiplierValue;
        public int prizeIndex;
        public long prizeValue;
        public long payout;
    }
    public class MultiPointer
    {
        public int count;
        public int index;
        public long payout;
    }

}
