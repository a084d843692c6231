/*
 * Win tiers from Normal up to Jackpot, valued 0 to 3.
 */
namespace Diamond.WinTiers
{
    public enum WinTier
    {
        Normal,
        Big,
        Huge,
        Jackpot,
    }
}
