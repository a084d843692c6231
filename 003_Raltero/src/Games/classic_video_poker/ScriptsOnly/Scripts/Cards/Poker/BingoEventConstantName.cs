/*
 * Defines a fixed catalogue of named game events and event properties, each pairing a string key
 * with a GameEventTypes.GameEventType tag. GameEventConstantName carries that pair, and five
 * static holder classes expose prebuilt instances as static readonly fields: top-level event
 * names, generic properties, and card, slot and bingo properties. Nothing here records or sends
 * anything; each instance is created once, when its holder class is statically initialized, and is
 * only read after that. Across all holders, entries whose field name starts with Current are
 * tagged MostRecent, those starting with Consecutive are tagged Consecutive, and every other entry
 * ends up as Accumulator.
 */
namespace Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker
{
    /// <summary>
    /// Pairs an event key string with its type tag. The class declares no equality members, so two
    /// instances built with the same name are unequal under == and count as different dictionary
    /// keys; matching events by value means comparing Name and GameEventType.
    /// </summary>
    public class GameEventConstantName
    {
        /// <summary>
        /// Callers that pass only a name get the Accumulator type, which is how most entries below
        /// are built; for example, new GameEventConstantName("Deal") yields Name "Deal" with
        /// GameEventType Accumulator. The name is stored as given, with no null or empty check.
        /// </summary>
        public GameEventConstantName(string name, GameEventTypes.GameEventType gameEventType = GameEventTypes.GameEventType.Accumulator)
        {
            GameEventType = gameEventType;
            Name = name;
        }


        /// <summary>
        /// The key string can differ from the field that holds the instance, so code matching on
        /// text must use this value; for example, GameEventNames.TokenBalanceChanged carries
        /// "Tokens_Balance_Changed".
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Only the constructor assigns this, since no other member of the class sets it, so an
        /// entry's type is fixed once its holder class is initialized.
        /// </summary>
        public GameEventTypes.GameEventType GameEventType { get; private set; }
    }

    /// <summary>
    /// Top-level event names; all ten entries take the default Accumulator type, and multi-word
    /// keys are joined with underscores, as RoundOver maps to "Round_Over".
    /// </summary>
    public static class GameEventNames
    {
        public static readonly GameEventConstantName Deal = new GameEventConstantName("Deal");
        public static readonly GameEventConstantName Spin = new GameEventConstantName("Spin");
        public static readonly GameEventConstantName RoundOver = new GameEventConstantName("Round_Over");
        public static readonly GameEventConstantName BonusRound = new GameEventConstantName("Bonus_Round");
        public static readonly GameEventConstantName EnterGame = new GameEventConstantName("Enter_Game");
        public static readonly GameEventConstantName ExitedGame = new GameEventConstantName("Exited_Game");
        public static readonly GameEventConstantName GameStarted = new GameEventConstantName("Game_Started");
        public static readonly GameEventConstantName GameFinished = new GameEventConstantName("Game_Finished");
        public static readonly GameEventConstantName GameAction = new GameEventConstantName("Game_Action");
        /// <summary>
        /// The key says Tokens in the plural, unlike the field name.
        /// </summary>
        public static readonly GameEventConstantName TokenBalanceChanged = new GameEventConstantName("Tokens_Balance_Changed");
    }

    /// <summary>
    /// Holds properties that are not tied to one game kind. Most come in pairs: a running total
    /// with the default Accumulator type and a Current variant tagged MostRecent, such as
    /// TokensWagered and CurrentTokensWagered.
    /// </summary>
    public static class GameEventGenericProperties
    {
        public static readonly GameEventConstantName TokensWagered = new GameEventConstantName("Tokens_Wagered");
        public static readonly GameEventConstantName CurrentTokensWagered = new GameEventConstantName("Current_Tokens_Wagered", GameEventTypes.GameEventType.MostRecent);

        public static readonly GameEventConstantName TokensWon = new GameEventConstantName("Tokens_Won");
        public static readonly GameEventConstantName CurrentTokensWon = new GameEventConstantName("Current_Tokens_Won", GameEventTypes.GameEventType.MostRecent);

        public static readonly GameEventConstantName TokensWageredFree = new GameEventConstantName("Tokens_Wagered_Free");
        public static readonly GameEventConstantName TokensWonFree = new GameEventConstantName("Tokens_Won_Free");

        /// <summary>
        /// This is the only entry in this class tagged Consecutive.
        /// </summary>
        public static readonly GameEventConstantName ConsecutiveTokensWon =
            new GameEventConstantName("Consecutive_Tokens_Won", GameEventTypes.GameEventType.Consecutive);

        /// <summary>
        /// The key moves Game to the end, so CurrentGameTokensWagered maps to
        /// "Current_Tokens_Wagered_Game" and stays distinct from "Current_Tokens_Wagered" above.
        /// </summary>
        public static readonly GameEventConstantName CurrentGameTokensWagered = new GameEventConstantName("Current_Tokens_Wagered_Game", GameEventTypes.GameEventType.MostRecent);
        public static readonly GameEventConstantName GameTokensWagered = new GameEventConstantName("Tokens_Wagered_Game");

        /// <summary>
        /// Same word order as the wagered pair: Game comes last in the key, as in
        /// "Current_Tokens_Won_Game" and "Tokens_Won_Game".
        /// </summary>
        public static readonly GameEventConstantName CurrentGameTokensWon = new GameEventConstantName("Current_Tokens_Won_Game", GameEventTypes.GameEventType.MostRecent);
        public static readonly GameEventConstantName GameTokensWon = new GameEventConstantName("Tokens_Won_Game");

        public static readonly GameEventConstantName MinigameTokensWagered = new GameEventConstantName("Tokens_Wagered_Minigame");
        public static readonly GameEventConstantName CurrentMinigameTokensWagered =
            new GameEventConstantName("Current_Tokens_Wagered_Minigame", GameEventTypes.GameEventType.MostRecent);
        
        public static readonly GameEventConstantName MinigameTokensWon = new GameEventConstantName("Tokens_Won_Minigame");
        public static readonly GameEventConstantName CurrentMinigameTokensWon = new GameEventConstantName("Current_Tokens_Won_Minigame", GameEventTypes.GameEventType.MostRecent);

        /// <summary>
        /// Big and huge wins each have a count entry here, followed by token totals with separate
        /// And_Free variants.
        /// </summary>
        public static readonly GameEventConstantName BigWins = new GameEventConstantName("Big_Wins");
        public static readonly GameEventConstantName HugeWins = new GameEventConstantName("Huge_Wins");

        public static readonly GameEventConstantName TokensWonBig = new GameEventConstantName("Tokens_Won_Big");
        public static readonly GameEventConstantName TokensWonBigAndFree = new GameEventConstantName("Tokens_Won_Big_And_Free");

        public static readonly GameEventConstantName TokensWonHuge = new GameEventConstantName("Tokens_Won_Huge");
        public static readonly GameEventConstantName TokensWonHugeAndFree = new GameEventConstantName("Tokens_Won_Huge_And_Free");

        /// <summary>
        /// This MostRecent entry has no running-total partner, and neither does CurrentTokenBalance
        /// at the end of the class.
        /// </summary>
        public static readonly GameEventConstantName CurrentMultiplier = new GameEventConstantName("Current_Multiplier", GameEventTypes.GameEventType.MostRecent);

        /// <summary>
        /// Visited, Leave and Played are single-word keys, all with the default Accumulator type.
        /// </summary>
        public static readonly GameEventConstantName Visited = new GameEventConstantName("Visited");
        public static readonly GameEventConstantName Leave = new GameEventConstantName("Leave");
        public static readonly GameEventConstantName Played = new GameEventConstantName("Played");

        public static readonly GameEventConstantName GameTime = new GameEventConstantName("Game_Time");
        public static readonly GameEventConstantName CurrentGameTime = new GameEventConstantName("Current_Game_Time", GameEventTypes.GameEventType.MostRecent);
        
        /// <summary>
        /// The four purchase keys all share the Purchase prefix and all use the default type.
        /// </summary>
        public static readonly GameEventConstantName Purchase = new GameEventConstantName("Purchase");
        public static readonly GameEventConstantName PurchaseBoost = new GameEventConstantName("Purchase_Boost");
        public static readonly GameEventConstantName PurchaseTokens = new GameEventConstantName("Purchase_Tokens");
        public static readonly GameEventConstantName PurchaseCanceled = new GameEventConstantName("Purchase_Canceled");
        
        public static readonly GameEventConstantName CurrentTokenBalance = new GameEventConstantName("Current_Token_Balance", GameEventTypes.GameEventType.MostRecent);
    }

    /// <summary>
    /// Holds card-game properties: hand counts, double-up counters and current values, and one
    /// entry per winning hand rank.
    /// </summary>
    public static class GameEventCardProperties
    {
        public static readonly GameEventConstantName HandsPlayed = new GameEventConstantName("Hands_Played");
        /// <summary>
        /// Marked obsolete with no message or error flag, so existing references still build but
        /// are flagged with a warning; its key "Hands_Won" stays distinct from "Winning_Hands"
        /// below.
        /// </summary>
        [System.Obsolete]
        public static readonly GameEventConstantName HandsWon = new GameEventConstantName("Hands_Won");
        public static readonly GameEventConstantName WinningHands = new GameEventConstantName("Winning_Hands");
        public static readonly GameEventConstantName ConsecutiveWinningHands = new GameEventConstantName("Consecutive_Winning_Hands",
                                                                                                         GameEventTypes.GameEventType.Consecutive);
        
        public static readonly GameEventConstantName WinningHandsProfit = new GameEventConstantName("Winning_Hands_Profit");
        /// <summary>
        /// Current_Hand_Result and the Current_Double_ entries below are tagged MostRecent, the
        /// plain counters use the default Accumulator, and ConsecutiveDoubles is tagged
        /// Consecutive.
        /// </summary>
        public static readonly GameEventConstantName CurrentHandResult =
            new GameEventConstantName("Current_Hand_Result", GameEventTypes.GameEventType.MostRecent);

        /// <summary>
        /// These six double-up counters all take the default Accumulator type.
        /// </summary>
        public static readonly GameEventConstantName TimesDoubled = new GameEventConstantName("Times_Doubled");
        public static readonly GameEventConstantName SuccessfulDoubles = new GameEventConstantName("Successful_Doubles");
        public static readonly GameEventConstantName UnsuccessfulDoubles = new GameEventConstantName("Unsuccessful_Doubles");
        public static readonly GameEventConstantName PushDoubles = new GameEventConstantName("Push_Doubles");
        public static readonly GameEventConstantName LosingDoubles = new GameEventConstantName("Losing_Doubles");
        public static readonly GameEventConstantName MaxDoubles = new GameEventConstantName("Max_Doubles");
        public static readonly GameEventConstantName CurrentDoubleMyCard =
            new GameEventConstantName("Current_Double_My_Card", GameEventTypes.GameEventType.MostRecent);

        public static readonly GameEventConstantName CurrentDoubleMyRank =
            new GameEventConstantName("Current_Double_My_Rank", GameEventTypes.GameEventType.MostRecent);

        public static readonly GameEventConstantName CurrentDoubleYourCard =
            new GameEventConstantName("Current_Double_Your_Card", GameEventTypes.GameEventType.MostRecent);

        public static readonly GameEventConstantName CurrentDoubleYourRank =
            new GameEventConstantName("Current_Double_Your_Rank", GameEventTypes.GameEventType.MostRecent);

        public static readonly GameEventConstantName CurrentDoubleResult =
            new GameEventConstantName("Current_Double_Result", GameEventTypes.GameEventType.MostRecent);

        public static readonly GameEventConstantName ConsecutiveDoubles =
            new GameEventConstantName("Consecutive_Doubles", GameEventTypes.GameEventType.Consecutive);


        /// <summary>
        /// These eleven hand-rank entries all carry a Hand_ prefix on their keys. ResultFullHouse
        /// is the only one whose key joins its words without an underscore: "Hand_FullHouse".
        /// </summary>
        public static readonly GameEventConstantName ResultJacksOrBetter = new GameEventConstantName("Hand_Jacks_Or_Better");
        public static readonly GameEventConstantName ResultTwoPair = new GameEventConstantName("Hand_Two_Pair");
        public static readonly GameEventConstantName ResultThreeOfAKind = new GameEventConstantName("Hand_Three_Of_A_Kind");
        public static readonly GameEventConstantName ResultFourOfAKind = new GameEventConstantName("Hand_Four_Of_A_Kind");
        public static readonly GameEventConstantName ResultFlush = new GameEventConstantName("Hand_Flush");
        public static readonly GameEventConstantName ResultStraight = new GameEventConstantName("Hand_Straight");
        public static readonly GameEventConstantName ResultFullHouse = new GameEventConstantName("Hand_FullHouse");
        public static readonly GameEventConstantName ResultStraightFlush = new GameEventConstantName("Hand_Straight_Flush");
        public static readonly GameEventConstantName ResultFiveOfAKind = new GameEventConstantName("Hand_Five_Of_A_Kind");
        public static readonly GameEventConstantName ResultWildRoyalFlush = new GameEventConstantName("Hand_Wild_Royal_Flush");
        public static readonly GameEventConstantName ResultRoyalFlush = new GameEventConstantName("Hand_Royal_Flush");
    }

    /// <summary>
    /// Holds slot-game properties; most counters default to Accumulator, and the two Consecutive
    /// entries cover winning spins and free spins.
    /// </summary>
    public static class GameEventSlotProperties
    {
        public static readonly GameEventConstantName Spins = new GameEventConstantName("Spins");
        public static readonly GameEventConstantName AutoSpins = new GameEventConstantName("Auto_Spins");

        public static readonly GameEventConstantName ConsecutiveWinningSpins = new GameEventConstantName
            ("Consecutive_Winning_Spins", GameEventTypes.GameEventType.Consecutive);

        /// <summary>
        /// Accumulator is passed explicitly here, which is the same value the constructor supplies
        /// by default, so the result matches the other counters.
        /// </summary>
        public static readonly GameEventConstantName WinningSpins =
            new GameEventConstantName("Winning_Spins", GameEventTypes.GameEventType.Accumulator);

        public static readonly GameEventConstantName WinningSpinsProfit = new GameEventConstantName("Winning_Spins_Profit");

        public static readonly GameEventConstantName FreeSpins = new GameEventConstantName("Free_Spins");

        public static readonly GameEventConstantName ConsecutiveFreeSpins = new GameEventConstantName
            ("Consecutive_Free_Spins", GameEventTypes.GameEventType.Consecutive);

        /// <summary>
        /// These keys are plural, "Scatter_Games" and "Free_Spin_Games", although the field names
        /// are singular.
        /// </summary>
        public static readonly GameEventConstantName ScatterGame = new GameEventConstantName("Scatter_Games");
        public static readonly GameEventConstantName FreeSpinGame = new GameEventConstantName("Free_Spin_Games");

        /// <summary>
        /// The reel-item keys spell out the count as a word, as in Three_Reel_Items, rather than a
        /// digit.
        /// </summary>
        public static readonly GameEventConstantName ThreeReelItems = new GameEventConstantName("Three_Reel_Items");
        public static readonly GameEventConstantName FourReelItems = new GameEventConstantName("Four_Reel_Items");
        public static readonly GameEventConstantName FiveReelItems = new GameEventConstantName("Five_Reel_Items");

        public static readonly GameEventConstantName JackpotsSeen = new GameEventConstantName("Jackpots_Seen");
        public static readonly GameEventConstantName BestSymbolsSeen = new GameEventConstantName("Best_Symbols_Seen");
        public static readonly GameEventConstantName WildsSeen = new GameEventConstantName("Wilds_Seen");
        public static readonly GameEventConstantName DoubleWildsSeen = new GameEventConstantName("Double_Wilds_Seen");
        public static readonly GameEventConstantName ScattersSeen = new GameEventConstantName("Scatters_Seen");

        /// <summary>
        /// In these letter-run entries the key is the field identifier itself, so EEE has Name
        /// "EEE", and all of them take the default Accumulator type.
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
    /// Holds bingo properties; ConsecutiveBingos is the only Consecutive entry in this class and
    /// CurrentTokensWageredPerCard the only MostRecent one.
    /// </summary>
    public static class GameEventBingoProperties
    {
        public static readonly GameEventConstantName Bingos = new GameEventConstantName("Bingos");
        public static readonly GameEventConstantName ConsecutiveBingos = new GameEventConstantName("Consecutive_Bingos", GameEventTypes.GameEventType.Consecutive);
        public static readonly GameEventConstantName CurrentTokensWageredPerCard = new GameEventConstantName("Current_Tokens_Wagered_Per_Card", GameEventTypes.GameEventType.MostRecent);
        public static readonly GameEventConstantName MegaBingos = new GameEventConstantName("Mega_Bingos");

        /// <summary>
        /// These per-game counters use the default Accumulator type, like most entries here.
        /// </summary>
        public static readonly GameEventConstantName NumbersDaubed = new GameEventConstantName("Numbers_Daubed");
        public static readonly GameEventConstantName GamesPlayed = new GameEventConstantName("Games_Played");
        public static readonly GameEventConstantName CardsPlayed = new GameEventConstantName("Cards_Played");

        public static readonly GameEventConstantName BonusBalls = new GameEventConstantName("Bonus_Balls");
        
        /// <summary>
        /// The six boost keys share the form Bingo_X_Boost, where the middle part joins its words
        /// without underscores, as in "ExtraPatterns". All of them use the default Accumulator
        /// type.
        /// </summary>
        public static readonly GameEventConstantName BingoExtraPatternsBoost = new GameEventConstantName("Bingo_ExtraPatterns_Boost");
        public static readonly GameEventConstantName BingoBonusPatternsBoost = new GameEventConstantName("Bingo_BonusPatterns_Boost");
        public static readonly GameEventConstantName BingoOptionalBallsBoost = new GameEventConstantName("Bingo_OptionalBalls_Boost");
        public static readonly GameEventConstantName BingoComboPackBoost = new GameEventConstantName("Bingo_ComboPack_Boost");
        public static readonly GameEventConstantName BingoExtraBallsBoost = new GameEventConstantName("Bingo_ExtraBalls_Boost");
        public static readonly GameEventConstantName BingoRocketBoost = new GameEventConstantName("Bingo_Rocket_Boost");
    }
}
