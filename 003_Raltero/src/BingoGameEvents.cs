/*
 * Turns bingo game events into published metrics signals. The constructor registers this listener
 * by name for seven event types with the scene's BingoEventManager. HandleEvent dispatches on the
 * exact runtime type of each event it receives, and CleanupListeners removes the same seven
 * registrations. A game start resets per-game counters that each new ball then adds to. The start,
 * results, bonus-ball, bingo and daub cases each invoke an injected signal with values read from
 * the event or from the wallet and score singletons.
 */
using Raltero.CalneVel.Metrics;
using GameEventConstants = Raltero.CalneVel.Metrics.GameEventConstants;
using Raltero.Modules.Games;
using UnityEngine;
using Zenject;

public class BingoGameEvents : IBingoEventListener
{
    /// <summary>
    /// Running sum of BingoGameControl.GameSpeed, sampled once per new ball. It and totalBalls are
    /// zeroed at every game start, so both cover only the current game.
    /// </summary>
    private float totalGameSpeeds;
    private int totalBalls;

    [Inject] private PublishBonusBallSignal   _publishBonusBallSignal;
    [Inject] private PublishBingoSignal       _publishBingoSignal;
    [Inject] private PublishNumberDaubedSignal _publishNumberDaubedSignal;

    [Inject] private PublishBetPlacedEvent        _publishBetPlacedEvent;
    [Inject] private PublishBingoGameStartedSignal _publishBingoGameStartedSignal;
    [Inject] private PublishBingoGamePlayedSignal   _publishBingoGamePlayedSignal;
    
    private GameEventConstants.GameEventConstantName GameSpeed1 = new GameEventConstants.GameEventConstantName("Game_Speed_1",  GameEventType.Accumulator);
    private GameEventConstants.GameEventConstantName GameSpeed2 = new GameEventConstants.GameEventConstantName("Game_Speed_2",  GameEventType.Accumulator);
    private GameEventConstants.GameEventConstantName GameSpeed3 = new GameEventConstants.GameEventConstantName("Game_Speed_3",  GameEventType.Accumulator);
    private GameEventConstants.GameEventConstantName GameSpeed4 = new GameEventConstants.GameEventConstantName("Game_Speed_4",  GameEventType.Accumulator);
    private GameEventConstants.GameEventConstantName GameSpeed5 = new GameEventConstants.GameEventConstantName("Game_Speed_5",  GameEventType.Accumulator);

    /// <summary>
    /// Needs the BingoEventManager scene singleton to be available at construction. Each name
    /// string must equal the GetName value of its event class, or that event is never delivered
    /// here.
    /// </summary>
    public BingoGameEvents()
    {
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameStartEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameResultsEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoCallBonusBallEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGotBingoEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoPurchaseRocketResponse");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoDaubEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoNewBallEvent");
    }

    public bool HandleEvent(IBingoEvent evt)
    {
        // Exact type comparison means a subclass of any of these events falls through every
        // branch.
        if (evt.GetType() == typeof(BingoGameStartEvent))
        {
            _publishBingoGameStartedSignal.Invoke((ulong)BingoWallet.Instance.GetCurrentWager(), BingoScoreCalculator.Instance.SelectedCards);

            totalGameSpeeds = 0;
            totalBalls = 0;
        }
        else if (evt.GetType() == typeof(BingoGameResultsEvent))
        {
            // The second argument is a won flag: a results total with three bingos sends 1, and
            // one with none sends 0.
            _publishBingoGamePlayedSignal.Invoke((ulong)BingoScoreCalculator.Instance.GetResultsTotal(), BingoScoreCalculator.Instance.GetTotalBingos() > 0 ? 1 : 0);
        }
        else if (evt.GetType() == typeof(BingoCallBonusBallEvent))
        {
            _publishBonusBallSignal.Invoke(1);
        }
        else if (evt.GetType() == typeof(BingoGotBingoEvent))
        {
            var bgotBingoEvt = (BingoGotBingoEvent) evt;

            var bingoProperties = new BingoGameEventPropertyWrapper { Bingos = bgotBingoEvt.BingosWonThisDaub };

            bingoProperties.MegaBingos = BingoScoreCalculator.Instance.HasMegaBingo(bgotBingoEvt.BingoCard.CardNumber) ? 1ul : 0ul;

            // BingosWonThisDaub is a nullable ulong; Convert.ToInt32 turns null into 0 and throws
            // OverflowException above int.MaxValue. The event's BingoCard must be non-null, since
            // its CardNumber is read for the mega-bingo check.
            _publishBingoSignal.Invoke(System.Convert.ToInt32(bgotBingoEvt.BingosWonThisDaub), System.Convert.ToInt32(BingoScoreCalculator.Instance.HasMegaBingo(bgotBingoEvt.BingoCard.CardNumber) ? 1ul : 0ul));
        }
        else if (evt.GetType() == typeof(BingoPurchaseRocketResponse))
        {
        }
        else if (evt.GetType() == typeof(BingoDaubEvent))
        {
            _publishNumberDaubedSignal.Invoke(1);
        }
        else if (evt.GetType() == typeof(BingoNewBallEvent))
        {
            // For example, three balls at speeds 1, 2 and 2 leave totalGameSpeeds at 5 and
            // totalBalls at 3.
            totalGameSpeeds += BingoGameControl.Instance.GameSpeed;
            totalBalls++;
        }

        // Returns false for every event, whichever branch ran.
        return false;
    }

    public bool CleanupListeners()
    {
        // Skips detaching when the manager no longer exists, and reports true either way.
        if (SceneSingleton<BingoEventManager>.Exists)
        {
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameStartEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameResultsEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoCallBonusBallEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGotBingoEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoPurchaseRocketResponse");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoDaubEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoNewBallEvent");
        }

        return true;
    }
}
