/*
 * Holds free-spin counts, the running total win and game options, each nullable so it can be left
 * unset.
 */
namespace Raltero.Slots.RocknReel
{
    public class RocknReelGameValues
    {
        public int? freespins { get; set; }
        public int? freespinsRemaining { get; set; }
        public long? runningTotalWin { get; set; }
        public RocknReelGameOptions? options { get; set; }
    }
}
