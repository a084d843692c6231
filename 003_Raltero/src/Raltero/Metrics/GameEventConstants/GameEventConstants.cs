/*
 * Defines the fixed set of game event names as static readonly GameEventConstantName fields, each
 * pairing a name string with a GameEventType, grouped into one static class of base event names
 * and one per property family: generic, card, slot and bingo. Each constant is built once by the
 * static initializer of its class, and its Name and GameEventType have private setters, so neither
 * can change after construction. A constant gets GameEventType.Accumulator unless its constructor
 * call passes another type; the only other types passed in this file are MostRecent and
 * Consecutive. Name strings are taken as written, and nothing here checks that they are unique or
 * follow one spelling pattern.
 */
using System;

namespace Raltero.Metrics.GameEventConstants
{
    /// <summary>
    /// Structure that encapsulates a Game Event Type and a Game Event Name
    /// </summary>
    public class GameEventConstantName
    {
        #region Constructors

        /// <summary>
        /// Constructor that creates a GameEventConstantName for the desired parameters.
        /// </summary>
        public GameEventConstantName(string name, GameEventType gameEventType = GameEventType.Accumulator)
        {
            // When the type is omitted it defaults to Accumulator. The property class reporting
            // Accumulator adds each incoming Current to its value, the MostRecent one overwrites
            // it, and the Consecutive one resets it to zero on a zero update.
            GameEventType = gameEventType;
            // The name is stored as given, with no null or empty check, so two constants built
            // with the same string end up as distinct objects that share one name.
            Name = name;
        }
        #endregion

        #region Accessors

        /// <summary>
        /// Gets the name of the Game Event.
        /// </summary>
        /// <returns>The name of the Game Event.</returns>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the type of the Game Event.
        /// </summary>
        /// <returns>The type of the Game Event.</returns>
        public GameEventType GameEventType { get; private set; }
        #endregion
    }

    #region Base Game Event Constant Names
    /// <summary>
    /// Static class that keeps a list of all the base Game Event Names.
    /// </summary>
    public static class GameEventNames
    {
        /// <summary>
        /// Every base event name here keeps the default Accumulator type; none of these calls
        /// passes a second argument.
        /// </summary>
        public static readonly GameEventConstantName Deal = new GameEventConstantName("Deal");
        public static readonly GameEventConstantName Spin = new GameEventConstantName("Spin");
        /// <summary>
        /// Field names are PascalCase while the strings use underscores, so RoundOver maps to
        /// "Round_Over". Code that matches events by string must use the underscored form.
        /// </summary>
        public static readonly GameEventConstantName RoundOver = new GameEventConstantName("Round_Over");
        public static readonly GameEventConstantName BonusRound = new GameEventConstantName("Bonus_Round");
        public static readonly GameEventConstantName EnterGame = new GameEventConstantName("Enter_Game");
        public static readonly GameEventConstantName ExitedGame = new GameEventConstantName("Exited_Game");
        public static readonly GameEventConstantName GameStarted = new GameEventConstantName("Game_Started");
        public static readonly GameEventConstantName GameFinished = new GameEventConstantName("Game_Finished");
        public static readonly GameEventConstantName GameAction = new GameEventConstantName("Game_Action");
        /// <summary>
        /// The field is TokenBalanceChanged but its string begins with "Tokens", plural; the
        /// string, not the field name, is what gets stored in Name.
        /// </summary>
        public static readonly GameEventConstantName TokenBalanceChanged = new GameEventConstantName("Tokens_Balance_Changed");
    }
    #endregion

    #region Base Game Event Constant Properties
    /// <summary>
    /// A static class that keeps a list of all the base Game Event Properties.
    /// </summary>
    public static class GameEventGenericProperties
    {
        /// <summary>
        /// Running totals like this keep the default Accumulator type. Under that property, updates
        /// of 50 and then 200 leave 250, while the matching Current_ constant just below holds only
        /// the latest amount.
        /// </summary>
        public static readonly GameEventConstantName TokensWagered = new GameEventConstantName("Tokens_Wagered");
        /// <summary>
        /// MostRecent: its property overwrites the value on every update and reports ShouldPersist
        /// as false. Updates of 200 and then 50 leave 50, not 250, and if Base was 200 the Delta
        /// then reads 0 because Current is below Base.
        /// </summary>
        public static readonly GameEventConstantName CurrentTokensWagered = new GameEventConstantName("Current_Tokens_Wagered", GameEventType.MostRecent);
        public static readonly GameEventConstantName TokensWon = new GameEventConstantName("Tokens_Won");
        public static readonly GameEventConstantName CurrentTokensWon = new GameEventConstantName("Current_Tokens_Won", GameEventType.MostRecent);
        /// <summary>
        /// The Free, Game and Minigame variants put the qualifier at the end of the string, for
        /// example "Tokens_Wagered_Free".
        /// </summary>
        public static readonly GameEventConstantName TokensWageredFree = new GameEventConstantName("Tokens_Wagered_Free");
        public static readonly GameEventConstantName TokensWonFree = new GameEventConstantName("Tokens_Won_Free");
        /// <summary>
        /// Consecutive: under its property an update of 0 sets the value to 0, and any other amount
        /// is added. Wins of 10, 20, 0 and 5 therefore leave 5: 10, then 30, then a reset to 0,
        /// then 5.
        /// </summary>
        public static readonly GameEventConstantName ConsecutiveTokensWon = new GameEventConstantName("Consecutive_Tokens_Won", GameEventType.Consecutive);
        /// <summary>
        /// The field reads CurrentGame..., but the string is "Current_Tokens_Wagered_Game", with
        /// Game moved to the end; the Minigame fields below follow the same pattern.
        /// </summary>
        public static readonly GameEventConstantName CurrentGameTokensWagered = new GameEventConstantName("Current_Tokens_Wagered_Game", GameEventType.MostRecent);
        public static readonly GameEventConstantName GameTokensWagered = new GameEventConstantName("Tokens_Wagered_Game");
        public static readonly GameEventConstantName CurrentGameTokensWon = new GameEventConstantName("Current_Tokens_Won_Game", GameEventType.MostRecent);
        public static readonly GameEventConstantName GameTokensWon = new GameEventConstantName("Tokens_Won_Game");
        public static readonly GameEventConstantName MinigameTokensWagered = new GameEventConstantName("Tokens_Wagered_Minigame");
        public static readonly GameEventConstantName CurrentMinigameTokensWagered = new GameEventConstantName("Current_Tokens_Wagered_Minigame", GameEventType.MostRecent);
        public static readonly GameEventConstantName MinigameTokensWon = new GameEventConstantName("Tokens_Won_Minigame");
        public static readonly GameEventConstantName CurrentMinigameTokensWon = new GameEventConstantName("Current_Tokens_Won_Minigame", GameEventType.MostRecent);
        /// <summary>
        /// Big and huge wins each have their own totals here and in Tokens_Won_Big and
        /// Tokens_Won_Huge, each of those with an _And_Free variant; all of them are Accumulator.
        /// </summary>
        public static readonly GameEventConstantName BigWins = new GameEventConstantName("Big_Wins");
        public static readonly GameEventConstantName HugeWins = new GameEventConstantName("Huge_Wins");
        public static readonly GameEventConstantName TokensWonBig = new GameEventConstantName("Tokens_Won_Big");
        public static readonly GameEventConstantName TokensWonBigAndFree = new GameEventConstantName("Tokens_Won_Big_And_Free");
        public static readonly GameEventConstantName TokensWonHuge = new GameEventConstantName("Tokens_Won_Huge");
        public static readonly GameEventConstantName TokensWonHugeAndFree = new GameEventConstantName("Tokens_Won_Huge_And_Free");
        /// <summary>
        /// The multiplier is MostRecent, so a new value replaces the old one instead of being added
        /// to it.
        /// </summary>
        public static readonly GameEventConstantName CurrentMultiplier = new GameEventConstantName("Current_Multiplier", GameEventType.MostRecent);
        public static readonly GameEventConstantName Visited = new GameEventConstantName("Visited");
        public static readonly GameEventConstantName Leave = new GameEventConstantName("Leave");
        public static readonly GameEventConstantName Played = new GameEventConstantName("Played");
        public static readonly GameEventConstantName GameTime = new GameEventConstantName("Game_Time");
        /// <summary>
        /// Game_Time above accumulates across updates, while this MostRecent constant keeps only
        /// the latest time reported.
        /// </summary>
        public static readonly GameEventConstantName CurrentGameTime = new GameEventConstantName("Current_Game_Time", GameEventType.MostRecent);
        public static readonly GameEventConstantName Purchase = new GameEventConstantName("Purchase");
        public static readonly GameEventConstantName PurchaseBoost = new GameEventConstantName("Purchase_Boost");
        public static readonly GameEventConstantName PurchaseTokens = new GameEventConstantName("Purchase_Tokens");
        public static readonly GameEventConstantName PurchaseCanceled = new GameEventConstantName("Purchase_Canceled");
        /// <summary>
        /// As with every MostRecent constant, its property reports ShouldPersist as false, so the
        /// balance is left out when values are saved.
        /// </summary>
        public static readonly GameEventConstantName CurrentTokenBalance = new GameEventConstantName("Current_Token_Balance", GameEventType.MostRecent);
    }

    /// <summary>
    /// A static class that keeps a list of all the Game Event Properties for card games.
    /// </summary>
    public static class GameEventCardProperties
    {
        /// <summary>
        /// The card family starts here. Only the Consecutive_ and Current_ entries pass a type;
        /// every other entry is Accumulator.
        /// </summary>
        public static readonly GameEventConstantName HandsPlayed = new GameEventConstantName("Hands_Played");
        /// <summary>
        /// Marked Obsolete, so references to HandsWon compile with a warning. Winning_Hands just
        /// below is a different string and is therefore a separate event.
        /// </summary>
        [Obsolete]
        public static readonly GameEventConstantName HandsWon = new GameEventConstantName("Hands_Won");
        public static readonly GameEventConstantName WinningHands = new GameEventConstantName("Winning_Hands");
        /// <summary>
        /// This streak resets to 0 whenever an update of 0 arrives, while the Winning_Hands total
        /// beside it keeps growing.
        /// </summary>
        public static readonly GameEventConstantName ConsecutiveWinningHands = new GameEventConstantName("Consecutive_Winning_Hands", GameEventType.Consecutive);
        /// <summary>
        /// Profit is added up like any Accumulator value. MetricValue rejects negative int, long
        /// and float amounts, so every added amount must be zero or more.
        /// </summary>
        public static readonly GameEventConstantName WinningHandsProfit = new GameEventConstantName("Winning_Hands_Profit");
        public static readonly GameEventConstantName CurrentHandResult = new GameEventConstantName("Current_Hand_Result", GameEventType.MostRecent);
        public static readonly GameEventConstantName TimesDoubled = new GameEventConstantName("Times_Doubled");
        public static readonly GameEventConstantName SuccessfulDoubles = new GameEventConstantName("Successful_Doubles");
        public static readonly GameEventConstantName UnsuccessfulDoubles = new GameEventConstantName("Unsuccessful_Doubles");
        public static readonly GameEventConstantName PushDoubles = new GameEventConstantName("Push_Doubles");
        public static readonly GameEventConstantName LosingDoubles = new GameEventConstantName("Losing_Doubles");
        /// <summary>
        /// Max_Doubles takes the default Accumulator type. No constant in this file passes Highest
        /// or Lowest.
        /// </summary>
        public static readonly GameEventConstantName MaxDoubles = new GameEventConstantName("Max_Doubles");
        /// <summary>
        /// The five Current_Double_ constants are all MostRecent and describe only the latest
        /// double. They are replaced on each update and are not persisted by their property.
        /// </summary>
        public static readonly GameEventConstantName CurrentDoubleMyCard = new GameEventConstantName("Current_Double_My_Card", GameEventType.MostRecent);
        public static readonly GameEventConstantName CurrentDoubleMyRank = new GameEventConstantName("Current_Double_My_Rank", GameEventType.MostRecent);
        public static readonly GameEventConstantName CurrentDoubleYourCard = new GameEventConstantName("Current_Double_Your_Card", GameEventType.MostRecent);
        public static readonly GameEventConstantName CurrentDoubleYourRank = new GameEventConstantName("Current_Double_Your_Rank", GameEventType.MostRecent);
        public static readonly GameEventConstantName CurrentDoubleResult = new GameEventConstantName("Current_Double_Result", GameEventType.MostRecent);
        /// <summary>
        /// Like every Consecutive constant, this streak is reset to 0 when an update of 0 is
        /// logged.
        /// </summary>
        public static readonly GameEventConstantName ConsecutiveDoubles = new GameEventConstantName("Consecutive_Doubles", GameEventType.Consecutive);
        /// <summary>
        /// The hand result names use a "Hand_" prefix in their strings even though the fields start
        /// with Result.
        /// </summary>
        public static readonly GameEventConstantName ResultJacksOrBetter = new GameEventConstantName("Hand_Jacks_Or_Better");
        public static readonly GameEventConstantName ResultTwoPair = new GameEventConstantName("Hand_Two_Pair");
        public static readonly GameEventConstantName ResultThreeOfAKind = new GameEventConstantName("Hand_Three_Of_A_Kind");
        public static readonly GameEventConstantName ResultFourOfAKind = new GameEventConstantName("Hand_Four_Of_A_Kind");
        public static readonly GameEventConstantName ResultFlush = new GameEventConstantName("Hand_Flush");
        public static readonly GameEventConstantName ResultStraight = new GameEventConstantName("Hand_Straight");
        /// <summary>
        /// This string has no underscore between Full and House, unlike the other multi-word names,
        /// so any lookup must use "Hand_FullHouse" exactly.
        /// </summary>
        public static readonly GameEventConstantName ResultFullHouse = new GameEventConstantName("Hand_FullHouse");
        public static readonly GameEventConstantName ResultStraightFlush = new GameEventConstantName("Hand_Straight_Flush");
        public static readonly GameEventConstantName ResultFiveOfAKind = new GameEventConstantName("Hand_Five_Of_A_Kind");
        public static readonly GameEventConstantName ResultWildRoyalFlush = new GameEventConstantName("Hand_Wild_Royal_Flush");
        public static readonly GameEventConstantName ResultRoyalFlush = new GameEventConstantName("Hand_Royal_Flush");
    }

    /// <summary>
    /// A static class that keeps a list of all the Game Event Properties for slot games.
    /// </summary>
    public static class GameEventSlotProperties
    {
        /// <summary>
        /// The slot family starts here. Only the two Consecutive_ streaks pass a type; the rest are
        /// Accumulator.
        /// </summary>
        public static readonly GameEventConstantName Spins = new GameEventConstantName("Spins");
        public static readonly GameEventConstantName AutoSpins = new GameEventConstantName("Auto_Spins");
        public static readonly GameEventConstantName ConsecutiveWinningSpins = new GameEventConstantName("Consecutive_Winning_Spins", GameEventType.Consecutive);
        public static readonly GameEventConstantName WinningSpins = new GameEventConstantName("Winning_Spins");
        public static readonly GameEventConstantName WinningSpinsProfit = new GameEventConstantName("Winning_Spins_Profit");
        public static readonly GameEventConstantName FreeSpins = new GameEventConstantName("Free_Spins");
        /// <summary>
        /// This streak follows the Consecutive rule: an update of 0 sets it back to 0, while
        /// Free_Spins above only grows.
        /// </summary>
        public static readonly GameEventConstantName ConsecutiveFreeSpins = new GameEventConstantName("Consecutive_Free_Spins", GameEventType.Consecutive);
        /// <summary>
        /// The field name is singular, but the string is "Scatter_Games", plural, as is
        /// "Free_Spin_Games" on the next line.
        /// </summary>
        public static readonly GameEventConstantName ScatterGame = new GameEventConstantName("Scatter_Games");
        public static readonly GameEventConstantName FreeSpinGame = new GameEventConstantName("Free_Spin_Games");
        public static readonly GameEventConstantName ThreeReelItems = new GameEventConstantName("Three_Reel_Items");
        public static readonly GameEventConstantName FourReelItems = new GameEventConstantName("Four_Reel_Items");
        public static readonly GameEventConstantName FiveReelItems = new GameEventConstantName("Five_Reel_Items");
        public static readonly GameEventConstantName JackpotsSeen = new GameEventConstantName("Jackpots_Seen");
        public static readonly GameEventConstantName BestSymbolsSeen = new GameEventConstantName("Best_Symbols_Seen");
        public static readonly GameEventConstantName WildsSeen = new GameEventConstantName("Wilds_Seen");
        public static readonly GameEventConstantName DoubleWildsSeen = new GameEventConstantName("Double_Wilds_Seen");
        public static readonly GameEventConstantName ScattersSeen = new GameEventConstantName("Scatters_Seen");
        /// <summary>
        /// From here to the end of the class, each string is identical to its field name, and all
        /// of these take the default Accumulator type.
        /// </summary>
        public static readonly GameEventConstantName EEE = new GameEventConstantName("EEE");
        public static readonly GameEventConstantName EEEE = new GameEventConstantName("EEEE");
        public static readonly GameEventConstantName JJJ = new GameEventConstantName("JJJ");
        public static readonly GameEventConstantName JJJJ = new GameEventConstantName("JJJJ");
        public static readonly GameEventConstantName AAAAA = new GameEventConstantName("AAAAA");
        public static readonly GameEventConstantName BBBBB = new GameEventConstantName("BBBBB");
        public static readonly GameEventConstantName CCCCC = new GameEventConstantName("CCCCC");
        public static readonly GameEventConstantName DDDDD = new GameEventConstantName("DDDDD");
        public static readonly GameEventConstantName EEEEE = new GameEventConstantName("EEEEE");
        public static readonly GameEventConstantName FFFFF = new GameEventConstantName("FFFFF");
        public static readonly GameEventConstantName GGGGG = new GameEventConstantName("GGGGG");
        public static readonly GameEventConstantName JJJJJ = new GameEventConstantName("JJJJJ");
    }

    /// <summary>
    /// A static class that keeps a list of all the Game Event Properties for bingo games.
    /// </summary>
    public static class GameEventBingoProperties
    {
        /// <summary>
        /// The bingo family starts here. Consecutive_Bingos is its only streak and
        /// Current_Tokens_Wagered_Per_Card its only MostRecent entry.
        /// </summary>
        public static readonly GameEventConstantName Bingos = new GameEventConstantName("Bingos");
        /// <summary>
        /// An update of 0 resets this bingo streak to 0; any other amount is added to it.
        /// </summary>
        public static readonly GameEventConstantName ConsecutiveBingos = new GameEventConstantName("Consecutive_Bingos", GameEventType.Consecutive);
        /// <summary>
        /// As a MostRecent value, the per-card wager is overwritten on each update and is not
        /// persisted by its property.
        /// </summary>
        public static readonly GameEventConstantName CurrentTokensWageredPerCard = new GameEventConstantName("Current_Tokens_Wagered_Per_Card", GameEventType.MostRecent);
        public static readonly GameEventConstantName MegaBingos = new GameEventConstantName("Mega_Bingos");
        public static readonly GameEventConstantName NumbersDaubed = new GameEventConstantName("Numbers_Daubed");
        public static readonly GameEventConstantName GamesPlayed = new GameEventConstantName("Games_Played");
        public static readonly GameEventConstantName CardsPlayed = new GameEventConstantName("Cards_Played");
        public static readonly GameEventConstantName BonusBalls = new GameEventConstantName("Bonus_Balls");
        /// <summary>
        /// In the boost strings, two-word parts are joined without an underscore, as in
        /// "ExtraPatterns", while the segments around them are separated by underscores.
        /// </summary>
        public static readonly GameEventConstantName BingoExtraPatternsBoost = new GameEventConstantName("Bingo_ExtraPatterns_Boost");
        public static readonly GameEventConstantName BingoBonusPatternsBoost = new GameEventConstantName("Bingo_BonusPatterns_Boost");
        public static readonly GameEventConstantName BingoOptionalBallsBoost = new GameEventConstantName("Bingo_OptionalBalls_Boost");
        public static readonly GameEventConstantName BingoComboPackBoost = new GameEventConstantName("Bingo_ComboPack_Boost");
        public static readonly GameEventConstantName BingoExtraBallsBoost = new GameEventConstantName("Bingo_ExtraBalls_Boost");
        public static readonly GameEventConstantName BingoRocketBoost = new GameEventConstantName("Bingo_Rocket_Boost");
    }

    #endregion
}
