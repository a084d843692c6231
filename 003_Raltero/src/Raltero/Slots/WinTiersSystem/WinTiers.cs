namespace Raltero.Slots.WinTiersSystem
{
    // NOTE: DO NOT CHANGE THE ORDER OF THE TIERS IN THIS LIST
    public enum WinTiers
    {
        /// <summary>
        /// Tiers run from smallest to largest, so code can compare them by value. Inserting a tier
        /// in the middle changes every value after it.
        /// </summary>
        SmallWin1,
        SmallWin2,
        MediumWin1,
        MediumWin2,
        BigWin,
        HugeWin,
        MegaWin,
        UltimateWin,

        /// <summary>
        /// No win at all; kept below every tier so the values above do not move.
        /// </summary>
        NoWin = -1,
        NONE = NoWin,
        HugeWin1 = HugeWin
    }
}
