/*
 * Message types for bingo game and boost-purchase events. Each class only copies its constructor
 * arguments into readonly fields or get-only properties, so a sent instance cannot be changed by
 * its receivers. Optional parameters supply defaults that receivers can test for, such as -1 for
 * the start speed and null for the UI element. Token amounts are ulong in the game-start and
 * game-played signals but long in the session, result and jackpot signals, so values passed
 * between them need a conversion.
 */
namespace Raltero.Modules.Games
{
    /// <summary>
    /// Sent when a bingo game starts. Only the wager, the bet per card and the card count are
    /// required; the four flags default to false.
    /// </summary>
    public class BingoGameStartedSignal
    {
        public readonly ulong TokensWagered;
        public readonly ulong BetsPerCard;
        public readonly int BingoCardsPlayed;
        public readonly bool IsExtraPattern;
        public readonly bool IsBonusPattern;
        public readonly bool IsWildBall;
        public readonly bool IsCombo;
        /// <summary>
        /// Holds -1 when the caller passes no speed.
        /// </summary>
        public readonly float StartSpeed;

        public BingoGameStartedSignal(ulong tokensWagered, ulong betsPerCard, int bingoCardsPlayed,
            bool isExtraPattern = false, bool isBonusPattern = false, bool isWildBall = false, bool isComboSelected = false, float startSpeed = -1)
        {
            TokensWagered = tokensWagered;
            BetsPerCard = betsPerCard;
            BingoCardsPlayed = bingoCardsPlayed;
            IsExtraPattern = isExtraPattern;
            IsBonusPattern = isBonusPattern;
            IsWildBall = isWildBall;
            // Filled from the parameter named isComboSelected.
            IsCombo = isComboSelected;
            StartSpeed = startSpeed;
        }
    }

    /// <summary>
    /// Summary of a finished bingo game with twenty values, all of them required by the
    /// constructor.
    /// </summary>
    public class BingoGamePlayedSignal
    {
        public readonly ulong TokensWon;
        public readonly ulong TokensUsed;
        public readonly ulong BetCard;
        public readonly float UsdAmount;
        public readonly int NumberCards;
        public readonly bool WildBalls;
        public readonly bool BonusPatterns;
        public readonly bool ExtraPatterns;
        public readonly bool ComboPack;
        public readonly int Rockets;
        public readonly int SingleBingo;
        public readonly int DoubleBingo;
        public readonly int TripleBingo;
        public readonly int MegaBingo;
        /// <summary>
        /// Taken as given and not computed from the single, double, triple and mega counts, so
        /// nothing keeps it equal to their sum.
        /// </summary>
        public readonly int TotalBingos;
        public readonly int BonusBalls;
        public readonly int ExtraDaubs;
        public readonly int SpeedLevel;
        public readonly int TotalDaubs;
        public readonly int MissedDaubs;

        /// <summary>
        /// speedLevel is the last parameter, although SpeedLevel is declared before TotalDaubs.
        /// With this many int parameters, a value passed in the wrong slot still compiles.
        /// </summary>
        public BingoGamePlayedSignal(ulong tokensWon, ulong tokensUsed, ulong betCard, float usdAmount,
            int numberCards, bool wildBalls, bool bonusPatterns, bool extraPatterns, bool comboPack, int rockets,
            int singleBingo, int doubleBingo, int tripleBingo, int megaBingo, int totalBingos, int bonusBalls,
            int extraDaubs, int totalDaubs, int missedDaubs, int speedLevel)
        {
            TokensWon = tokensWon;
            TokensUsed = tokensUsed;
            BetCard = betCard;
            UsdAmount = usdAmount;
            NumberCards = numberCards;
            WildBalls = wildBalls;
            BonusPatterns = bonusPatterns;
            ExtraPatterns = extraPatterns;
            ComboPack = comboPack;
            Rockets = rockets;
            SingleBingo = singleBingo;
            DoubleBingo = doubleBingo;
            TripleBingo = tripleBingo;
            MegaBingo = megaBingo;
            TotalBingos = totalBingos;
            BonusBalls = bonusBalls;
            ExtraDaubs = extraDaubs;
            TotalDaubs = totalDaubs;
            MissedDaubs = missedDaubs;
            SpeedLevel = speedLevel;
        }
    }

    /// <summary>
    /// Carries only a count of bonus balls.
    /// </summary>
    public class BonusBallSignal
    {
        public readonly int BonusBalls;

        public BonusBallSignal(int bonusBalls)
        {
            BonusBalls = bonusBalls;
        }
    }

    /// <summary>
    /// Carries two counts, bingos and mega bingos, kept apart.
    /// </summary>
    public class BingoSignal
    {
        public readonly int Bingos;
        public readonly int MegaBingos;

        public BingoSignal(int bingos, int megaBingos)
        {
            Bingos = bingos;
            MegaBingos = megaBingos;
        }
    }

    public class NumberDaubedSignal
    {
        public readonly int NumbersDaubed;

        public NumberDaubedSignal(int numbersDaubed)
        {
            NumbersDaubed = numbersDaubed;
        }
    }

    /// <summary>
    /// The three flags tell which boost is involved. Nothing in the class keeps them mutually
    /// exclusive, and all three may be set or none.
    /// </summary>
    public class BoostPurchaseBeginSignal
    {
        public readonly bool IsSingleDaub;
        public readonly bool IsExtraDaub;
        public readonly bool IsExtraBalls;
        public readonly string UIElement;
        public readonly string ProductID;
        public readonly float UsdAmount;

        /// <summary>
        /// uiElement is optional and comes last, so productId and usdAmount precede it even though
        /// the fields list UIElement first.
        /// </summary>
        public BoostPurchaseBeginSignal(bool isSingleDaub, bool isExtraDaub, bool isExtraBalls, string productId,
            float usdAmount, string uiElement = null)
        {
            IsSingleDaub = isSingleDaub;
            IsExtraDaub = isExtraDaub;
            IsExtraBalls = isExtraBalls;
            ProductID = productId;
            UsdAmount = usdAmount;
            UIElement = uiElement;
        }
    }

    /// <summary>
    /// Same data as the begin signal, plus the purchase's transaction id.
    /// </summary>
    public class BoostPurchaseSuccessSignal
    {
        public readonly bool IsSingleDaub;
        public readonly bool IsExtraDaub;
        public readonly bool IsExtraBalls;
        public readonly string UIElement;
        public readonly string ProductID;
        public readonly float UsdAmount;
        public readonly string TransactionId;

        /// <summary>
        /// transactionId follows usdAmount and precedes the optional uiElement. Both are strings,
        /// so swapped arguments would compile unnoticed.
        /// </summary>
        public BoostPurchaseSuccessSignal(bool isSingleDaub, bool isExtraDaub, bool isExtraBalls, string productId,
            float usdAmount, string transactionId,
            string uiElement = null)
        {
            IsSingleDaub = isSingleDaub;
            IsExtraDaub = isExtraDaub;
            IsExtraBalls = isExtraBalls;
            UIElement = uiElement;
            ProductID = productId;
            UsdAmount = usdAmount;
            TransactionId = transactionId;
        }
    }

    /// <summary>
    /// Same data as the begin signal, plus an error string.
    /// </summary>
    public class BoostPurchaseFailSignal
    {
        public readonly bool IsSingleDaub;
        public readonly bool IsExtraDaub;
        public readonly bool IsExtraBalls;
        public readonly string Error;
        public readonly string UIElement;
        public readonly string ProductID;
        public readonly float UsdAmount;

        /// <summary>
        /// Here error comes before productId, an order different from the other purchase signals,
        /// and both are strings.
        /// </summary>
        public BoostPurchaseFailSignal(bool isSingleDaub, bool isExtraDaub, bool isExtraBalls, string error,
            string productId, float usdAmount, string uiElement = null)
        {
            IsSingleDaub = isSingleDaub;
            IsExtraDaub = isExtraDaub;
            IsExtraBalls = isExtraBalls;
            Error = error;
            UIElement = uiElement;
            ProductID = productId;
            UsdAmount = usdAmount;
        }
    }

    /// <summary>
    /// Same shape and parameter order as the begin signal.
    /// </summary>
    public class BoostPurchaseCancelSignal
    {
        public readonly bool IsSingleDaub;
        public readonly bool IsExtraDaub;
        public readonly bool IsExtraBalls;
        public readonly string UIElement;
        public readonly string ProductID;
        public readonly float UsdAmount;

        public BoostPurchaseCancelSignal(bool isSingleDaub, bool isExtraDaub, bool isExtraBalls, string productId,
            float usdAmount, string uiElement = null)
        {
            IsSingleDaub = isSingleDaub;
            IsExtraDaub = isExtraDaub;
            IsExtraBalls = isExtraBalls;
            UIElement = uiElement;
            ProductID = productId;
            UsdAmount = usdAmount;
        }
    }

    /// <summary>
    /// One flag telling whether bingo is now paused.
    /// </summary>
    public class BingoPausedSignal
    {
        public readonly bool Paused;

        public BingoPausedSignal(bool paused)
        {
            Paused = paused;
        }
    }

    /// <summary>
    /// Carries the new speed and a separate change value. PokerSpeedChangedSignal has the same
    /// shape.
    /// </summary>
    public class BingoSpeedChangedSignal
    {
        public readonly int GameSpeed;
        public readonly int Change;

        public BingoSpeedChangedSignal(int gameSpeed, int change)
        {
            GameSpeed = gameSpeed;
            Change = change;
        }
    }

    /// <summary>
    /// Uses get-only properties rather than readonly fields. It holds the card value as long and
    /// the number of selected cards.
    /// </summary>
    public class BingoSessionStartedSignal
    {
        public long CardValue { get; }

        public int SelectedCards { get; }

        public BingoSessionStartedSignal(long cardValue, int selectedCards)
        {
            CardValue = cardValue;
            SelectedCards = selectedCards;
        }
    }

    /// <summary>
    /// Coins gained as a long, exposed as a get-only property.
    /// </summary>
    public class BingoResultSignal
    {
        public long CoinsGained { get; }

        public BingoResultSignal(long coinsGained)
        {
            CoinsGained = coinsGained;
        }
    }
}
