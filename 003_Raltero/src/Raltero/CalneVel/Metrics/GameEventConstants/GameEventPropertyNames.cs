/*
 * Declares the property-name constants for metrics in two static classes of GameEventConstantName
 * fields. On first access to Instance, MetricMetadata reflects over every public static
 * GameEventConstantName field here and uses each name string as a dictionary key, so the strings
 * must be unique, ignoring case, across all registered classes, or Dictionary.Add throws. The
 * GameEventType on each field picks the property class that MetricMetadata.CreateGameEventProperty
 * builds, with MostRecent overwriting the stored value on each update. GameEventPropertyWrapper
 * keys its dictionary on these instances, which compare by reference, so callers pass the fields
 * themselves.
 */
namespace Raltero.CalneVel.Metrics.GameEventConstants
{
  /// <summary>
  /// Every public static GameEventConstantName field added here becomes a metadata entry
  /// automatically, with no separate list to update.
  /// </summary>
  public static class GameEventGenericProperties
  {
    // Token Wagered Metrics
    public static readonly GameEventConstantName TokensWagered = new GameEventConstantName("Tokens_Wagered", GameEventType.Accumulator);
    /// <summary>
    /// The Current_ prefix marks the MostRecent twin of an accumulated total: a repeated
    /// AddProperty in one wrapper replaces the stored value, so 5 then 8 leaves 8.
    /// </summary>
    public static readonly GameEventConstantName CurrentTokensWagered = new GameEventConstantName("Current_Tokens_Wagered", GameEventType.MostRecent);

    // Token Won Metrics
    public static readonly GameEventConstantName TokensWon = new GameEventConstantName("Tokens_Won", GameEventType.Accumulator);
    public static readonly GameEventConstantName CurrentTokensWon = new GameEventConstantName("Current_Tokens_Won", GameEventType.MostRecent);

    // Free Game Metrics
    public static readonly GameEventConstantName TokensWageredFree = new GameEventConstantName("Tokens_Wagered_Free", GameEventType.Accumulator);
    public static readonly GameEventConstantName TokensWonFree = new GameEventConstantName("Tokens_Won_Free", GameEventType.Accumulator);
    /// <summary>
    /// Consecutive makes CreateGameEventProperty build a ConsecutiveGameEventProperty instead of
    /// the AccumulativeGameEventProperty used by its neighbours.
    /// </summary>
    public static readonly GameEventConstantName ConsecutiveTokensWon = new GameEventConstantName("Consecutive_Tokens_Won", GameEventType.Consecutive);

    // Game level metrics
    public static readonly GameEventConstantName CurrentGameTokensWagered = new GameEventConstantName("Current_Tokens_Wagered_Game", GameEventType.MostRecent);
    /// <summary>
    /// The name strings put the qualifier last (Tokens_Wagered_Game), unlike the field names, and
    /// lookups by string must use that spelling.
    /// </summary>
    public static readonly GameEventConstantName GameTokensWagered = new GameEventConstantName("Tokens_Wagered_Game", GameEventType.Accumulator);
    public static readonly GameEventConstantName CurrentGameTokensWon = new GameEventConstantName("Current_Tokens_Won_Game", GameEventType.MostRecent);
    public static readonly GameEventConstantName GameTokensWon = new GameEventConstantName("Tokens_Won_Game", GameEventType.Accumulator);

    // Minigame Metrics
    public static readonly GameEventConstantName MinigameTokensWagered = new GameEventConstantName("Tokens_Wagered_Minigame", GameEventType.Accumulator);
    /// <summary>
    /// Minigame figures mirror the game-level set, with one accumulated total and one MostRecent
    /// current value each for tokens wagered and tokens won.
    /// </summary>
    public static readonly GameEventConstantName CurrentMinigameTokensWagered = new GameEventConstantName("Current_Tokens_Wagered_Minigame", GameEventType.MostRecent);
    public static readonly GameEventConstantName MinigameTokensWon = new GameEventConstantName("Tokens_Won_Minigame", GameEventType.Accumulator);
    public static readonly GameEventConstantName CurrentMinigameTokensWon = new GameEventConstantName("Current_Tokens_Won_Minigame", GameEventType.MostRecent);


    /// <summary>
    /// Every entry in this block is an Accumulator except CurrentMultiplier, which keeps only the
    /// latest value.
    /// </summary>
    public static readonly GameEventConstantName BigWins = new GameEventConstantName("Big_Wins", GameEventType.Accumulator);
    public static readonly GameEventConstantName HugeWins = new GameEventConstantName("Huge_Wins", GameEventType.Accumulator);
    public static readonly GameEventConstantName TokensWonBig = new GameEventConstantName("Tokens_Won_Big", GameEventType.Accumulator);
    public static readonly GameEventConstantName TokensWonBigAndFree = new GameEventConstantName("Tokens_Won_Big_And_Free", GameEventType.Accumulator);
    public static readonly GameEventConstantName TokensWonHuge = new GameEventConstantName("Tokens_Won_Huge", GameEventType.Accumulator);
    public static readonly GameEventConstantName TokensWonHugeAndFree = new GameEventConstantName("Tokens_Won_Huge_And_Free", GameEventType.Accumulator);
    public static readonly GameEventConstantName CurrentMultiplier = new GameEventConstantName("Current_Multiplier", GameEventType.MostRecent);

    // User level metrics
    public static readonly GameEventConstantName Visited = new GameEventConstantName("Visited", GameEventType.Accumulator);
    /// <summary>
    /// Visited and Leave are separate accumulated counters, and nothing here pairs or balances
    /// them.
    /// </summary>
    public static readonly GameEventConstantName Leave = new GameEventConstantName("Leave", GameEventType.Accumulator);
    public static readonly GameEventConstantName Played = new GameEventConstantName("Played", GameEventType.Accumulator);
    public static readonly GameEventConstantName GameTime = new GameEventConstantName("Game_Time", GameEventType.Accumulator);
    public static readonly GameEventConstantName CurrentGameTime = new GameEventConstantName("Current_Game_Time", GameEventType.MostRecent);

    // Purchase Metrics
    public static readonly GameEventConstantName Purchase = new GameEventConstantName("Purchase", GameEventType.Accumulator);
    public static readonly GameEventConstantName PurchaseBoost = new GameEventConstantName("Purchase_Boost", GameEventType.Accumulator);
    public static readonly GameEventConstantName PurchaseTokens = new GameEventConstantName("Purchase_Tokens", GameEventType.Accumulator);
    public static readonly GameEventConstantName PurchaseCanceled = new GameEventConstantName("Purchase_Canceled", GameEventType.Accumulator);
    
    // Players
    public static readonly GameEventConstantName CurrentTokenBalance = new GameEventConstantName("Current_Token_Balance", GameEventType.MostRecent);
  }

  /// <summary>
  /// Card-game properties are registered by MetricMetadata in the same way, so their name strings
  /// share one case-insensitive key space with GameEventGenericProperties.
  /// </summary>
  public static class GameEventCardProperties
  {
    // Hand Metrics
    public static readonly GameEventConstantName HandsPlayed = new GameEventConstantName("Hands_Played", GameEventType.Accumulator);
    /// <summary>
    /// Obsolete only raises a warning at use sites, and AddMetadata does not check attributes, so
    /// Hands_Won is still registered and resolvable.
    /// </summary>
    [System.Obsolete]
    public static readonly GameEventConstantName HandsWon = new GameEventConstantName("Hands_Won", GameEventType.Accumulator);
    public static readonly GameEventConstantName WinningHands = new GameEventConstantName("Winning_Hands", GameEventType.Accumulator);
    /// <summary>
    /// Consecutive, like ConsecutiveDoubles below, so this gets a ConsecutiveGameEventProperty
    /// rather than an accumulating one.
    /// </summary>
    public static readonly GameEventConstantName ConsecutiveWinningHands = new GameEventConstantName("Consecutive_Winning_Hands", GameEventType.Consecutive);
    public static readonly GameEventConstantName WinningHandsProfit = new GameEventConstantName("Winning_Hands_Profit", GameEventType.Accumulator);
    /// <summary>
    /// MostRecent, so a second AddProperty in the same wrapper replaces the hand result rather than
    /// combining it.
    /// </summary>
    public static readonly GameEventConstantName CurrentHandResult = new GameEventConstantName("Current_Hand_Result", GameEventType.MostRecent);

    // Double Metrics (Bonus mounts ones)
    public static readonly GameEventConstantName TimesDoubled = new GameEventConstantName("Times_Doubled", GameEventType.Accumulator);
    public static readonly GameEventConstantName SuccessfulDoubles = new GameEventConstantName("Successful_Doubles", GameEventType.Accumulator);
    public static readonly GameEventConstantName UnsuccessfulDoubles = new GameEventConstantName("Unsuccessful_Doubles", GameEventType.Accumulator);
    public static readonly GameEventConstantName PushDoubles = new GameEventConstantName("Push_Doubles", GameEventType.Accumulator);
    public static readonly GameEventConstantName LosingDoubles = new GameEventConstantName("Losing_Doubles", GameEventType.Accumulator);
    public static readonly GameEventConstantName MaxDoubles = new GameEventConstantName("Max_Doubles", GameEventType.Accumulator);
    /// <summary>
    /// The four Current_Double card and rank values and CurrentDoubleResult are all MostRecent, so
    /// each wrapper holds only the last double's values.
    /// </summary>
    public static readonly GameEventConstantName CurrentDoubleMyCard = new GameEventConstantName("Current_Double_My_Card", GameEventType.MostRecent);
    public static readonly GameEventConstantName CurrentDoubleMyRank = new GameEventConstantName("Current_Double_My_Rank", GameEventType.MostRecent);
    public static readonly GameEventConstantName CurrentDoubleYourCard = new GameEventConstantName("Current_Double_Your_Card", GameEventType.MostRecent);
    public static readonly GameEventConstantName CurrentDoubleYourRank = new GameEventConstantName("Current_Double_Your_Rank", GameEventType.MostRecent);
    public static readonly GameEventConstantName CurrentDoubleResult = new GameEventConstantName("Current_Double_Result", GameEventType.MostRecent);
    public static readonly GameEventConstantName ConsecutiveDoubles = new GameEventConstantName("Consecutive_Doubles", GameEventType.Consecutive);

    // Hand Result Metrics
    public static readonly GameEventConstantName ResultJacksOrBetter = new GameEventConstantName("Hand_Jacks_Or_Better", GameEventType.Accumulator);
    public static readonly GameEventConstantName ResultTwoPair = new GameEventConstantName("Hand_Two_Pair", GameEventType.Accumulator);
    public static readonly GameEventConstantName ResultThreeOfAKind = new GameEventConstantName("Hand_Three_Of_A_Kind", GameEventType.Accumulator);
    public static readonly GameEventConstantName ResultFourOfAKind = new GameEventConstantName("Hand_Four_Of_A_Kind", GameEventType.Accumulator);
    public static readonly GameEventConstantName ResultFlush = new GameEventConstantName("Hand_Flush", GameEventType.Accumulator);
    public static readonly GameEventConstantName ResultStraight = new GameEventConstantName("Hand_Straight", GameEventType.Accumulator);
    /// <summary>
    /// Lookups must use the spelling as written here, Hand_FullHouse with no underscore inside
    /// FullHouse; only letter case is ignored.
    /// </summary>
    public static readonly GameEventConstantName ResultFullHouse = new GameEventConstantName("Hand_FullHouse", GameEventType.Accumulator);
    public static readonly GameEventConstantName ResultStraightFlush = new GameEventConstantName("Hand_Straight_Flush", GameEventType.Accumulator);
    public static readonly GameEventConstantName ResultFiveOfAKind = new GameEventConstantName("Hand_Five_Of_A_Kind", GameEventType.Accumulator);
    public static readonly GameEventConstantName ResultWildRoyalFlush = new GameEventConstantName("Hand_Wild_Royal_Flush", GameEventType.Accumulator);
    /// <summary>
    /// Hand_Royal_Flush and Hand_Wild_Royal_Flush are distinct keys, because the case-insensitive
    /// dictionary merges only names that differ by case alone.
    /// </summary>
    public static readonly GameEventConstantName ResultRoyalFlush = new GameEventConstantName("Hand_Royal_Flush", GameEventType.Accumulator);
  }
}
