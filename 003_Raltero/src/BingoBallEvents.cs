using System.Linq;

// Called when the bonus ball has been detected and needs to get called
public class BingoCallBonusBallEvent : IBingoEvent
{
    public BingoCallBonusBallEvent() { }
    string IBingoEvent.GetName() { return "BingoCallBonusBallEvent"; }
    object IBingoEvent.GetData() { return null; }
}

// Called when the bonus balls are starting
public class BingoBonusBallsStartingEvent : IBingoEvent
{
    public BingoBonusBallsStartingEvent() { }
    string IBingoEvent.GetName() { return "BingoBonusBallsStartingEvent"; }
    object IBingoEvent.GetData() { return null; }
}

// Called when a ball has been queued to show up
public class BingoBallQueueEvent : IBingoEvent
{
    BingoBall ballQueued;
    bool preQueue;
    bool bonusCalling;
    /// <summary>
    /// PreQueue and BonusCall are exposed only as properties. GetData returns just the ball.
    /// </summary>
    public BingoBallQueueEvent(BingoBall picked, bool queueState, bool bonusCall)
    {
        ballQueued = picked;
        preQueue = queueState;
        bonusCalling = bonusCall;
    }
    public BingoBall BallQueued { get { return ballQueued; } }
    public bool PreQueue { get { return preQueue; } }
    public bool BonusCall { get { return bonusCalling; } }
    string IBingoEvent.GetName() { return "BingoBallQueueEvent"; }
    object IBingoEvent.GetData() { return ballQueued; }
}

// Tells the bingo handler to do a loose queue call
public class BingoQueueAdditionalBall : IBingoEvent
{
    public BingoQueueAdditionalBall() { }
    string IBingoEvent.GetName() { return "BingoQueueAdditionalBall"; }
    object IBingoEvent.GetData() { return null; }
}

// Will eliminate a number from the balls, for 1x2 cells bingo game
public class BingoEliminateNumberEvent : IBingoEvent
{
    /// <summary>
    /// The number to eliminate is available only through Number, because GetData returns null.
    /// </summary>
    int number;
    public BingoEliminateNumberEvent(int num)
    {
        number = num;
    }
    public int Number { get { return number; } }
    /// <summary>
    /// This returns a name string distinct from BingoQueueAdditionalBall, so listeners that match on
    /// GetName can tell the two events apart.
    /// </summary>
    string IBingoEvent.GetName() { return "BingoEliminateNumberEvent"; }
    object IBingoEvent.GetData() { return null; }
}
