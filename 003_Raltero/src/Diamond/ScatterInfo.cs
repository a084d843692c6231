/*
 * Pairs a scatter award kind, multiplier or spins, with an int amount.
 */
namespace Diamond
{
    public enum ScatterAwardType
    {
        Multipler       = 0,
        Spins           = 1,
    }

    public struct ScatterInfo
    {
        public ScatterAwardType AwardType;
        public int AwardAmount;
    }
}
