/*
 * Starts a game when pressed, if the wallet's current wager can be covered by the token balance.
 * The balance model and analytics service come from Zenject injection through Init. After a start
 * request the collider stays off until the start fails or the board resets, so one game cannot be
 * requested twice.
 */
using Raltero.Services.NetworkServices;
using Modules.Game.Scripts.App;
using UnityEngine;
using Zenject;

public class BingoPlayButton : UIButton, IBingoEventListener
{
    private IBalanceModel _balanceModel;
    private SignalBus _messageBus;
    private IGameAnalyticsService _gameAnalytics;

    /// <summary>
    /// Zenject calls this to supply the dependencies; PlayPressed relies on both being set.
    /// </summary>
    [Inject]
    public void Init(IBalanceModel balanceModel, IGameAnalyticsService gameAnalytics)
    {
        _gameAnalytics = gameAnalytics;
        _balanceModel = balanceModel;
    }

    public void PlayPressed()
    {
        // With too few tokens, nothing is requested and the button stays usable; analytics records
        // the wager with -1 as its second value.
        if (!_balanceModel.CanWager(BingoWallet.Instance.GetCurrentWager(), BalanceType.token))
        {
            Debug.Log("can't wager RalteroApplication.Instance.UserCanWager(" + BingoWallet.Instance.GetCurrentWager() + ")");
            _gameAnalytics.FireOutOfTokens(BingoWallet.Instance.GetCurrentWager(), -1);
            return;
        }
        // Turned off before the request so repeated taps cannot send a second start.
        GetComponent<Collider>().enabled = false;
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("PlayButton"));
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGameStartRequestEvent());
    }

    void StartGameFailure()
    {
        GetComponent<Collider>().enabled = true;
    }

    void Awake()
    {
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoBoardResetEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameStartResponseEvent");
    }

    public bool HandleEvent(IBingoEvent evt)
    {
        if (evt.GetType() == typeof(BingoBoardResetEvent))
        {
            GetComponent<Collider>().enabled = true;
        }


        // Only a failed start turns the button back on; after a successful start it waits for the
        // board reset.
        if (evt.GetType() == typeof(BingoGameStartResponseEvent) && !(evt as BingoGameStartResponseEvent).PurchaseSuccess)
        {
            StartGameFailure();
        }

        return false;
    }

    /// <summary>
    /// Detaches from both events if the manager still exists.
    /// </summary>
    public bool CleanupListeners()
    {
        if (SceneSingleton<BingoEventManager>.Exists)
        {
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoBoardResetEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameStartResponseEvent");
        }
        return true;
    }
}
