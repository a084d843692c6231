/*
 * Holds two prize entries, free spin and coin, and RocknReelGameKeys names the matching fields by
 * the same names.
 */
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.RocknReel
{
    public enum RocknReelGameKeys
    {
        freespinPrize,
        coinPrize
    }

    public struct RocknReelGameOptions
    {
        public PrizeHashValue freespinPrize;
        public PrizeHashValue coinPrize;
    }
}
