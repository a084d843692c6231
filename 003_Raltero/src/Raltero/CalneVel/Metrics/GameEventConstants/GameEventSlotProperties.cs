/*
 * Declares the slot-machine metrics as shared constants, each pairing a string name with a
 * GameEventType. ConsecutiveWinningSpins and ConsecutiveFreeSpins are the two Consecutive entries;
 * every other entry here is Accumulator, and none is MostRecent.
 */
namespace Raltero.CalneVel.Metrics.GameEventConstants
{
    /// <summary>
    /// Fields are static readonly, so each is created once when the class is first touched and is
    /// shared by every caller.
    /// </summary>
    public static class GameEventSlotProperties
    {
        public static readonly GameEventConstantName Spins = new GameEventConstantName("Spins", GameEventType.Accumulator);
        /// <summary>
        /// Multi-word names carry underscores, so AutoSpins carries "Auto_Spins".
        /// </summary>
        public static readonly GameEventConstantName AutoSpins = new GameEventConstantName("Auto_Spins", GameEventType.Accumulator);
        /// <summary>
        /// One of the two Consecutive entries; its counterpart WinningSpins below is Accumulator.
        /// </summary>
        public static readonly GameEventConstantName ConsecutiveWinningSpins = new GameEventConstantName("Consecutive_Winning_Spins", GameEventType.Consecutive);
        public static readonly GameEventConstantName WinningSpins = new GameEventConstantName("Winning_Spins", GameEventType.Accumulator);
        public static readonly GameEventConstantName WinningSpinsProfit = new GameEventConstantName("Winning_Spins_Profit", GameEventType.Accumulator);
        public static readonly GameEventConstantName FreeSpins = new GameEventConstantName("Free_Spins", GameEventType.Accumulator);
        /// <summary>
        /// Consecutive variant of the same name stem as the Accumulator FreeSpins above.
        /// </summary>
        public static readonly GameEventConstantName ConsecutiveFreeSpins = new GameEventConstantName("Consecutive_Free_Spins", GameEventType.Consecutive);
        /// <summary>
        /// Field name and string differ in number here: ScatterGame carries "Scatter_Games", and
        /// FreeSpinGame below carries "Free_Spin_Games"; a search by string needs the plural
        /// spelling.
        /// </summary>
        public static readonly GameEventConstantName ScatterGame = new GameEventConstantName("Scatter_Games", GameEventType.Accumulator);
        public static readonly GameEventConstantName FreeSpinGame = new GameEventConstantName("Free_Spin_Games", GameEventType.Accumulator);
        /// <summary>
        /// The three reel-item entries differ only in the count word of their names: Three, Four
        /// and Five.
        /// </summary>
        public static readonly GameEventConstantName ThreeReelItems = new GameEventConstantName("Three_Reel_Items", GameEventType.Accumulator);
        public static readonly GameEventConstantName FourReelItems = new GameEventConstantName("Four_Reel_Items", GameEventType.Accumulator);
        public static readonly GameEventConstantName FiveReelItems = new GameEventConstantName("Five_Reel_Items", GameEventType.Accumulator);
        public static readonly GameEventConstantName JackpotsSeen = new GameEventConstantName("Jackpots_Seen", GameEventType.Accumulator);
        public static readonly GameEventConstantName BestSymbolsSeen = new GameEventConstantName("Best_Symbols_Seen", GameEventType.Accumulator);
        public static readonly GameEventConstantName WildsSeen = new GameEventConstantName("Wilds_Seen", GameEventType.Accumulator);
        public static readonly GameEventConstantName DoubleWildsSeen = new GameEventConstantName("Double_Wilds_Seen", GameEventType.Accumulator);
        public static readonly GameEventConstantName ScattersSeen = new GameEventConstantName("Scatters_Seen", GameEventType.Accumulator);
        /// <summary>
        /// The letter-only entries from here down carry strings identical to their field names,
        /// with no underscores, such as "EEE" for EEE.
        /// </summary>
        public static readonly GameEventConstantName EEE = new GameEventConstantName("EEE", GameEventType.Accumulator);
        public static readonly GameEventConstantName EEEE = new GameEventConstantName("EEEE", GameEventType.Accumulator);
        public static readonly GameEventConstantName JJJ = new GameEventConstantName("JJJ", GameEventType.Accumulator);
        public static readonly GameEventConstantName JJJJ = new GameEventConstantName("JJJJ", GameEventType.Accumulator);
        /// <summary>
        /// EEE, EEEE and EEEEE are three separate constants with distinct strings, as are JJJ, JJJJ
        /// and JJJJJ, so picking the wrong length selects a different constant.
        /// </summary>
        public static readonly GameEventConstantName AAAAA = new GameEventConstantName("AAAAA", GameEventType.Accumulator);
        public static readonly GameEventConstantName BBBBB = new GameEventConstantName("BBBBB", GameEventType.Accumulator);
        public static readonly GameEventConstantName CCCCC = new GameEventConstantName("CCCCC", GameEventType.Accumulator);
        public static readonly GameEventConstantName DDDDD = new GameEventConstantName("DDDDD", GameEventType.Accumulator);
        public static readonly GameEventConstantName EEEEE = new GameEventConstantName("EEEEE", GameEventType.Accumulator);
        public static readonly GameEventConstantName FFFFF = new GameEventConstantName("FFFFF", GameEventType.Accumulator);
        public static readonly GameEventConstantName GGGGG = new GameEventConstantName("GGGGG", GameEventType.Accumulator);
        public static readonly GameEventConstantName JJJJJ = new GameEventConstantName("JJJJJ", GameEventType.Accumulator);
    }
}
