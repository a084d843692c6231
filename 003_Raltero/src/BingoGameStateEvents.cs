using UnityEngine;

// Call to start the game state machine
public class BingoGameStartEvent : IBingoEvent
{
    public BingoGameStartEvent() { }
    string IBingoEvent.GetName() { return "BingoGameStartEvent"; }
    object IBingoEvent.GetData() { return null; }
}

// Sent when balls are populated
public class BingoBallsPopulatedEvent : IBingoEvent
{
    public BingoBallsPopulatedEvent() { }
    string IBingoEvent.GetName() { return "BingoBallsPopulatedEvent"; }
    object IBingoEvent.GetData() { return null; }
}

// Sent when the game start animation has finished
public class BingoGameStartAnimationFinishedEvent : IBingoEvent
{
    public BingoGameStartAnimationFinishedEvent() { }
    string IBingoEvent.GetName() { return "BingoGameStartAnimationFinishedEvent"; }
    object IBingoEvent.GetData() { return null; }
}

// Sent when the game setup has finished
public class BingoGameSetupEvent : IBingoEvent
{
    public BingoGameSetupEvent() { }
    string IBingoEvent.GetName() { return "BingoGameSetupEvent"; }
    object IBingoEvent.GetData() { return null; }
}

// Sent to move the game towards ending
public class BingoGameFinishedEvent : IBingoEvent
{
    /// <summary>
    /// Read through ShiftBalls only, because GetData returns null for this event.
    /// </summary>
    bool shiftBalls;
    public BingoGameFinishedEvent(bool shift)
    {
        shiftBalls = shift;
    }
    public bool ShiftBalls { get { return shiftBalls; } }
    string IBingoEvent.GetName() { return "BingoGameFinishedEvent"; }
    object IBingoEvent.GetData() { return null; }
}

// Sent when the game visual should end
public class BingoGameEndAnimationEvent : IBingoEvent
{
    public BingoGameEndAnimationEvent() { }
    string IBingoEvent.GetName() { return "BingoGameEndAnimationEvent"; }
    object IBingoEvent.GetData() { return null; }
}

// Sent when game results are available
public class BingoGameResultsEvent : IBingoEvent
{
    public BingoGameResultsEvent() { }
    string IBingoEvent.GetName() { return "BingoGameResultsEvent"; }
    object IBingoEvent.GetData() { return null; }
}

// Sent to request a game reset
public class BingoGameRequestResetEvent : IBingoEvent
{
    /// <summary>
    /// Holds the object that asked for the reset. Listeners get it only through Requester, since
    /// GetData returns null.
    /// </summary>
    GameObject mRequester;
    public BingoGameRequestResetEvent(GameObject req)
    {
        mRequester = req;
    }
    public GameObject Requester { get { return mRequester; } }
    string IBingoEvent.GetName() { return "BingoGameRequestResetEvent"; }
    object IBingoEvent.GetData() { return null; }
}

// Sent to reset the game
public class BingoGameResetEvent : IBingoEvent
{
    public BingoGameResetEvent() { }
    string IBingoEvent.GetName() { return "BingoGameResetEvent"; }
    object IBingoEvent.GetData() { return null; }
}

// Sent to reset the board
public class BingoBoardResetEvent : IBingoEvent
{
    public BingoBoardResetEvent() { }
    string IBingoEvent.GetName() { return "BingoBoardResetEvent"; }
    object IBingoEvent.GetData() { return null; }
}

// Sent to change game speed
public class BingoChangeGameSpeedEvent : IBingoEvent
{
    /// <summary>
    /// The value is passed through unchanged, with no range check. GetData boxes it as a float, so
    /// generic listeners must unbox it as float, not as double or int.
    /// </summary>
    float gameSpeed;
    public BingoChangeGameSpeedEvent(float speed)
    {
        gameSpeed = speed;
    }
    public float GameSpeed { get { return gameSpeed; } }
    string IBingoEvent.GetName() { return "BingoChangeGameSpeedEvent"; }
    object IBingoEvent.GetData() { return gameSpeed; }
}

// Sent when the pause button is toggled on or off
public class BingoPauseToggleEvent : IBingoEvent
{
    /// <summary>
    /// True means paused and false means resumed. The same bool is returned boxed from GetData.
    /// </summary>
    bool isPaused;
    public BingoPauseToggleEvent(bool pause)
    {
        isPaused = pause;
    }
    public bool IsPaused { get { return isPaused; } }
    string IBingoEvent.GetName() { return "BingoPauseToggleEvent"; }
    object IBingoEvent.GetData() { return isPaused; }
}

// Will send out all pause events
public class BingoPauseEvent : IBingoEvent
{
    /// <summary>
    /// Pairs a pause category with its on or off state. Both values are exposed only through
    /// properties, because GetData returns null.
    /// </summary>
    BINGO_PAUSE_STATE pauseType;
    bool isPaused;
    public BingoPauseEvent(BINGO_PAUSE_STATE type, bool pause)
    {
        pauseType = type;
        isPaused = pause;
    }
    public BINGO_PAUSE_STATE PauseType { get { return pauseType; } }
    public bool IsPaused { get { return isPaused; } }
    string IBingoEvent.GetName() { return "BingoPauseEvent"; }
    object IBingoEvent.GetData() { return null; }
}

// Will hide all the balls in the hopper for a short time
public class BingoHopperHideBallsEvent : IBingoEvent
{
    /// <summary>
    /// True hides the hopper balls and false shows them again. This event carries no duration.
    /// </summary>
    bool hideBalls;
    public BingoHopperHideBallsEvent(bool hide)
    {
        hideBalls = hide;
    }
    public bool HideBalls { get { return hideBalls; } }
    string IBingoEvent.GetName() { return "BingoHopperHideBallsEvent"; }
    object IBingoEvent.GetData() { return hideBalls; }
}

// Will populate cards for setup card modes and free games
public class BingoPopulateCardEvent : IBingoEvent
{
    public BingoPopulateCardEvent() { }
    string IBingoEvent.GetName() { return "BingoPopulateCardEvent"; }
    object IBingoEvent.GetData() { return null; }
}

// Sets up the value change of bingo card
public class BingoSetupCardValueChange : IBingoEvent
{
    /// <summary>
    /// A signed delta, so negative values are allowed. It is passed through without clamping, and
    /// GetData returns it boxed as an int.
    /// </summary>
    int valueChange;
    public BingoSetupCardValueChange(int valueChangeDelta)
    {
        valueChange = valueChangeDelta;
    }
    public int ValueChange { get { return valueChange; } }
    string IBingoEvent.GetName() { return "BingoSetupCardValueChange"; }
    object IBingoEvent.GetData() { return valueChange; }
}

// Sets up the board number change of bingo card
public class BingoSetupCardNumberChange : IBingoEvent
{
    /// <summary>
    /// The constructor parameter is named as a delta but is stored as CardNumber. Listeners read it
    /// through CardNumber or as a boxed int from GetData.
    /// </summary>
    int cardNumber;
    public BingoSetupCardNumberChange(int valueChangeDelta)
    {
        cardNumber = valueChangeDelta;
    }
    public int CardNumber { get { return cardNumber; } }
    string IBingoEvent.GetName() { return "BingoSetupCardNumberChange"; }
    object IBingoEvent.GetData() { return cardNumber; }
}
