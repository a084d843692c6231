/*
 * Declares the bingo metrics as shared constants, each pairing a string name with a GameEventType.
 * Most are Accumulator; ConsecutiveBingos is the single Consecutive entry and
 * CurrentTokensWageredPerCard the single MostRecent one.
 */
namespace Raltero.CalneVel.Metrics.GameEventConstants
{
    /// <summary>
    /// Static readonly fields are built once, when the class is first used, and cannot be
    /// reassigned, so every caller shares the same instances.
    /// </summary>
    public static class GameEventBingoProperties
    {
        public static readonly GameEventConstantName Bingos = new GameEventConstantName("Bingos", GameEventType.Accumulator);
        public static readonly GameEventConstantName ConsecutiveBingos = new GameEventConstantName("Consecutive_Bingos", GameEventType.Consecutive);
        public static readonly GameEventConstantName CurrentTokensWageredPerCard = new GameEventConstantName("Current_Tokens_Wagered_Per_Card", GameEventType.MostRecent);
        /// <summary>
        /// The carried strings use underscores and differ from the field names, so anything
        /// comparing by string needs "Mega_Bingos", not "MegaBingos".
        /// </summary>
        public static readonly GameEventConstantName MegaBingos = new GameEventConstantName("Mega_Bingos", GameEventType.Accumulator);
        public static readonly GameEventConstantName NumbersDaubed = new GameEventConstantName("Numbers_Daubed", GameEventType.Accumulator);
        public static readonly GameEventConstantName GamesPlayed = new GameEventConstantName("Games_Played", GameEventType.Accumulator);
        public static readonly GameEventConstantName CardsPlayed = new GameEventConstantName("Cards_Played", GameEventType.Accumulator);
        public static readonly GameEventConstantName BonusBalls = new GameEventConstantName("Bonus_Balls", GameEventType.Accumulator);
        /// <summary>
        /// The six boost entries from here down share the Bingo_..._Boost naming pattern and are
        /// all Accumulator.
        /// </summary>
        public static readonly GameEventConstantName BingoExtraPatternsBoost = new GameEventConstantName("Bingo_ExtraPatterns_Boost", GameEventType.Accumulator);
        public static readonly GameEventConstantName BingoBonusPatternsBoost = new GameEventConstantName("Bingo_BonusPatterns_Boost", GameEventType.Accumulator);
        public static readonly GameEventConstantName BingoOptionalBallsBoost = new GameEventConstantName("Bingo_OptionalBalls_Boost", GameEventType.Accumulator);
        public static readonly GameEventConstantName BingoComboPackBoost = new GameEventConstantName("Bingo_ComboPack_Boost", GameEventType.Accumulator);
        public static readonly GameEventConstantName BingoExtraBallsBoost = new GameEventConstantName("Bingo_ExtraBalls_Boost", GameEventType.Accumulator);
        public static readonly GameEventConstantName BingoRocketBoost = new GameEventConstantName("Bingo_Rocket_Boost", GameEventType.Accumulator);
    }
}
