/*
 * Defines the event objects passed through the bingo event system for bingos, bonuses, prizes,
 * balance updates, rocket and extra-ball purchases, continued games, daubs, splash text, music
 * pausing, wild mode and the grace-period countdown. Each class stores its constructor arguments
 * in fields exposed through read-only properties. Each implements IBingoEvent explicitly, so
 * GetName and GetData are reachable only through an IBingoEvent reference. GetName returns the
 * class name as a string, which is the key listeners register under. GetData returns either one
 * payload value or null; where it returns null, a listener must cast to the concrete type to read
 * the properties.
 */
using System.Linq;

// Called when the party has indicated bingo has been achieved on the card
public class BingoGotBingoEvent : IBingoEvent
{
    int bingoStyle;
    BingoCard bingoCard;
    ulong? bingosWonThisDaub;

    /// <summary>
    /// Leaves bingosWonThisDaub null; BingoGameEvents converts that null to a count of 0 when it
    /// publishes the bingo signal.
    /// </summary>
    public BingoGotBingoEvent(int mult, BingoCard bCard)
    {
        bingoStyle = mult;
        bingoCard = bCard;
    }

    /// <summary>
    /// Chains to the two-argument constructor first, then adds the per-daub count.
    /// </summary>
    public BingoGotBingoEvent(int mult, BingoCard bCard, ulong? bingosWonThisDaub) : this(mult, bCard)
    {
        this.bingosWonThisDaub = bingosWonThisDaub;
    }

    public int BingoStyle { get { return bingoStyle; } }
    /// <summary>
    /// TotalBingos and BingoStyle both read the same mult value given to the constructor.
    /// </summary>
    public int TotalBingos { get { return bingoStyle; } }
    public int NewBingos { get; private set; }
    public BingoCard BingoCard { get { return bingoCard; } }
    public ulong? BingosWonThisDaub { get { return bingosWonThisDaub; } }
    string IBingoEvent.GetName() { return "BingoGotBingoEvent"; }
    /// <summary>
    /// GetData yields the card, not any bingo count.
    /// </summary>
    object IBingoEvent.GetData() { return bingoCard; }
}

// Called when the party has indicated bonus bingo has been achieved on the card
public class BingoGotBonusBingoEvent : IBingoEvent
{
    BingoCard bingoCard;
    public BingoGotBonusBingoEvent(BingoCard bCard)
    {
        bingoCard = bCard;
    }
    public BingoCard BingoCard { get { return bingoCard; } }
    string IBingoEvent.GetName() { return "BingoGotBonusBingoEvent"; }
    object IBingoEvent.GetData() { return bingoCard; }
}

public class BingoGotBonusEvent : IBingoEvent
{
    int parentCard;
    BingoCardNumber bonusCardNumber;
    /// <summary>
    /// bonusWinner defaults to null, in which case GetData also returns null and only ParentCard
    /// identifies the bonus.
    /// </summary>
    public BingoGotBonusEvent(int parentCard, BingoCardNumber bonusWinner = null)
    {
        this.parentCard = parentCard;
        this.bonusCardNumber = bonusWinner;
    }
    public int ParentCard { get { return parentCard; } }
    public BingoCardNumber BonusCardNumber { get { return bonusCardNumber; } }
    string IBingoEvent.GetName() { return "BingoGotBonusEvent"; }
    object IBingoEvent.GetData() { return bonusCardNumber; }
}

public class BingoGotPrizeEvent : IBingoEvent
{
    int parentCard;
    BingoCardNumber prizeCardNumber;
    int prizeAmount;
    public BingoGotPrizeEvent(int parentCard, BingoCardNumber prizeWinner, int prizeAmount)
    {
        this.parentCard = parentCard;
        this.prizeCardNumber = prizeWinner;
        this.prizeAmount = prizeAmount;
    }
    public int ParentCard { get { return parentCard; } }
    public BingoCardNumber PrizeCardNumber { get { return prizeCardNumber; } }
    public int PrizeAmount { get { return prizeAmount; } }
    string IBingoEvent.GetName() { return "BingoGotPrizeEvent"; }
    /// <summary>
    /// GetData carries only the winning card number; PrizeAmount and ParentCard need a cast to
    /// BingoGotPrizeEvent.
    /// </summary>
    object IBingoEvent.GetData() { return prizeCardNumber; }
}

// Sent when the balance has been updated.
public class BingoUpdateBalanceEvent : IBingoEvent
{
    long newBalance;
    public BingoUpdateBalanceEvent(long balance)
    {
        newBalance = balance;
    }
    public long NewBalance { get { return newBalance; } }
    string IBingoEvent.GetName() { return "BingoUpdateBalanceEvent"; }
    object IBingoEvent.GetData() { return newBalance; }
}

// Sent to purchase a rocket.
public class BingoPurchaseRocketRequest : IBingoEvent
{
    /// <summary>
    /// Carries no data; the request itself is the whole message.
    /// </summary>
    string IBingoEvent.GetName() { return "BingoPurchaseRocketRequest"; }
    object IBingoEvent.GetData() { return null; }
}

// Sent when the response for rocket's purchase has been received.
public class BingoPurchaseRocketResponse : IBingoEvent
{
    bool response_success;
    public BingoPurchaseRocketResponse(bool response)
    {
        response_success = response;
    }
    public bool Response_Success { get { return response_success; } }
    string IBingoEvent.GetName() { return "BingoPurchaseRocketResponse"; }
    object IBingoEvent.GetData() { return null; }
}

// Sent to purchase extra ball.
public class BingoPurchaseExtraBallsRequest : IBingoEvent
{
    int timesPurchased;

    /// <summary>
    /// timesPurchased is stored as given, with no range check, so zero or negative counts pass
    /// through unchanged.
    /// </summary>
    public BingoPurchaseExtraBallsRequest(int timesPurchased)
    {
        this.timesPurchased = timesPurchased;
    }

    public int TimesPurchased { get { return this.timesPurchased; } }
    string IBingoEvent.GetName() { return "BingoPurchaseExtraBallsRequest"; }
    object IBingoEvent.GetData() { return null; }
}

// Sent when the response for extra ball's purchase has been received.
public class BingoPurchaseExtraBallsResponse : IBingoEvent
{
    bool response_success;
    public BingoPurchaseExtraBallsResponse(bool response)
    {
        response_success = response;
    }
    public bool Response_Success { get { return response_success; } }
    string IBingoEvent.GetName() { return "BingoPurchaseExtraBallsResponse"; }
    object IBingoEvent.GetData() { return null; }
}

// Called when player pressed Buy More Balls button.
public class BingoContinueGameEvent : IBingoEvent
{
    int additionalBalls;

    public BingoContinueGameEvent(int moreBalls)
    {
        this.additionalBalls = moreBalls;
    }

    public int AdditionalBalls { get { return additionalBalls; } }
    string IBingoEvent.GetName() { return "BingoContinueGameEvent"; }
    object IBingoEvent.GetData() { return null; }
}

/// <summary>
/// BingoGameEvents publishes a daub signal of 1 for each of these events, so one event stands for
/// one daubed number.
/// </summary>
public class BingoDaubEvent : IBingoEvent
{
    BingoCardNumber cardNum;
    public BingoDaubEvent(BingoCardNumber daubed)
    {
        this.cardNum = daubed;
    }

    public BingoCardNumber CardNum { get { return cardNum; } }
    string IBingoEvent.GetName() { return "BingoDaubEvent"; }
    /// <summary>
    /// Returns null, so the daubed number is read from CardNum after a cast.
    /// </summary>
    object IBingoEvent.GetData() { return null; }
}

public class BingoSplashEvent : IBingoEvent
{
    string splash;
    public BingoSplashEvent(string sp)
    {
        splash = sp;
    }
    public string Splash { get { return splash; } }
    string IBingoEvent.GetName() { return "BingoSplashEvent"; }
    object IBingoEvent.GetData() { return null; }
}

/// <summary>
/// GetData returns null, so the pause flag is read only through the Pause property.
/// </summary>
public class BingoPauseMusicEvent : IBingoEvent
{
    bool pause;
    public BingoPauseMusicEvent(bool p)
    {
        pause = p;
    }
    public bool Pause { get { return pause; } }
    string IBingoEvent.GetName() { return "BingoPauseMusicEvent"; }
    object IBingoEvent.GetData() { return null; }
}

/// <summary>
/// Paired with BingoWildModeEndedEvent; neither carries data.
/// </summary>
public class BingoWildModeStartedEvent : IBingoEvent
{
    public BingoWildModeStartedEvent() { }
    string IBingoEvent.GetName() { return "BingoWildModeStartedEvent"; }
    object IBingoEvent.GetData() { return null; }
}

public class BingoWildModeEndedEvent : IBingoEvent
{
    public BingoWildModeEndedEvent() { }
    string IBingoEvent.GetName() { return "BingoWildModeEndedEvent"; }
    object IBingoEvent.GetData() { return null; }
}

// Sent when the countdown timer from grace period has hit zero and the
// game should proceed to results
public class BingoKickOutOfCountdownEvent : IBingoEvent
{
    public BingoKickOutOfCountdownEvent() { }
    string IBingoEvent.GetName() { return "BingoKickOutOfCountdownEvent"; }
    object IBingoEvent.GetData() { return null; }
}
