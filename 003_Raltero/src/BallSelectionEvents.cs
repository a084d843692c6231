// Called when a number has been selected by the player
public class BingoNumberSelectedEvent : IBingoEvent
{
    /// <summary>
    /// The number is stored as given, with no range check. GetData boxes it as an int.
    /// </summary>
    int selectedNumber;
    public BingoNumberSelectedEvent(int numberHit)
    {
        selectedNumber = numberHit;
    }
    public int SelectedNumber { get { return selectedNumber; } }
    string IBingoEvent.GetName() { return "BingoNumberSelectedEvent"; }
    object IBingoEvent.GetData() { return selectedNumber; }
}

// Called right before a number expires
public class BingoNumberWillExpireEvent : IBingoEvent
{
    /// <summary>
    /// Carries the same number as the BingoNumberExpiredEvent that follows it, so listeners can
    /// match the pair by Number.
    /// </summary>
    int number;
    public BingoNumberWillExpireEvent(int ballNum)
    {
        number = ballNum;
    }
    public int Number { get { return number; } }
    string IBingoEvent.GetName() { return "BingoNumberWillExpireEvent"; }
    object IBingoEvent.GetData() { return number; }
}

// Called when a number has expired
public class BingoNumberExpiredEvent : IBingoEvent
{
    int number;
    public BingoNumberExpiredEvent(int ballNum)
    {
        number = ballNum;
    }
    public int Number { get { return number; } }
    string IBingoEvent.GetName() { return "BingoNumberExpiredEvent"; }
    object IBingoEvent.GetData() { return number; }
}

// Called when a card is selected and our selection has to switch
public class BingoSwitchCardEvent : IBingoEvent
{
    /// <summary>
    /// Stores the card to switch to. The constructor parameter name does not describe it. GetData
    /// returns it as a boxed int.
    /// </summary>
    int selectedCard;
    public BingoSwitchCardEvent(int numberHit)
    {
        selectedCard = numberHit;
    }
    public int SelectedCard { get { return selectedCard; } }
    string IBingoEvent.GetName() { return "BingoSwitchCardEvent"; }
    object IBingoEvent.GetData() { return selectedCard; }
}

// Called when the hopper should drop a new ball and animate
public class BingoNewBallEvent : IBingoEvent
{
    float delay;
    /// <summary>
    /// The default of 0 means no delay. The value is exposed only through Delay, because GetData
    /// returns null.
    /// </summary>
    public BingoNewBallEvent(float ballDelay = 0)
    {
        delay = ballDelay;
    }
    public float Delay { get { return delay; } }
    string IBingoEvent.GetName() { return "BingoNewBallEvent"; }
    object IBingoEvent.GetData() { return null; }
}

// Called when a game has picked up a new ball. Will call animation an popups
public class BingoBallPickEvent : IBingoEvent
{
    BingoBall ballPicked;
    bool autoSelect;
    bool preview;
    bool callBall;
    /// <summary>
    /// By default a pick is not auto-selected, is not a preview, and is called. Only the ball is
    /// returned from GetData, so the flags must be read from the typed properties.
    /// </summary>
    public BingoBallPickEvent(BingoBall picked, bool auto=false, bool prev=false, bool call=true, bool Overline=false, bool OverrideTiles=false)
    {
        ballPicked = picked;
        autoSelect = auto;
        preview = prev;
        callBall = call;
        this.Overline = Overline;
        this.OverrideTiles = OverrideTiles;
    }
    public bool Overline { get; private set; }
    public bool OverrideTiles { get; private set; }
    public BingoBall BallPicked { get { return ballPicked; } }
    public bool AutoSelect { get { return autoSelect; } }
    public bool Preview { get { return preview; } }
    public bool CallBall { get { return callBall; } }
    string IBingoEvent.GetName() { return "BingoBallPickEvent"; }
    object IBingoEvent.GetData() { return ballPicked; }
}
