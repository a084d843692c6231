/*
 * Keeps the displayed balance in step with the injected balance model through string-keyed
 * EventManager events. On "PokerInit" it subscribes to the model's BalanceUpdated and asks the
 * view to animate from the cached currentBalance to the model's balance. Later rises animate,
 * while falls or equal values set the label directly. The cache changes only when SyncBalance
 * arrives, which BalanceView raises after a count-up, so it lags the model while a count-up runs.
 */
using UnityEngine;
using Zenject;

public class BalanceController : MonoBehaviour
{
    [Inject]
    private Frame.Balance.IBalanceModel _balanceModel;

    public const string AnimateBalanceView = "AnimateBalanceView";
    public const string UpdateBalanceView = "UpdateBalanceView";
    public const string SyncBalance = "SyncBalance";

    private long currentBalance;

    public long CurrentBalance
    {
        get { return currentBalance; }
    }

    private void Start()
    {
        EventManager.RegisterEvent("PokerInit", Event_Init, 0);
        EventManager.RegisterEvent(SyncBalance, Event_UpdateBalance, 0);
    }

    private void Event_Init(object[] param)
    {
        _balanceModel.BalanceUpdated += UpdateTokens;

        EventManager.TriggerEvent(AnimateBalanceView, _balanceModel.GetBalance(), currentBalance);
    }

    private void Event_UpdateBalance(object[] param)
    {
        UpdateBalance();
    }

    private void UpdateTokens(string balanceId, long oldValue, long newValue)
    {
        // Compares against the cached balance, not oldValue, so the count-up starts from what the
        // label last settled on.
        if (currentBalance < newValue)
        {
            UpdateBalanceAnimated(newValue);
        }
        else 
        {
            EventManager.TriggerEvent(UpdateBalanceView, newValue);
        }
    }

    public void UpdateBalance()
    {
        // Returns early when injection has not supplied a model.
        if (_balanceModel == null) return;

        currentBalance = _balanceModel.GetBalance();
    }

    public void UpdateBalanceAnimated(long value)
    {
        EventManager.TriggerEvent(AnimateBalanceView, value, currentBalance);
    }

    private void OnDestroy()
    {
        _balanceModel.BalanceUpdated -= UpdateTokens;
        EventManager.RemoveEvent("PokerInit", Event_Init);
        EventManager.RemoveEvent(SyncBalance, Event_UpdateBalance);
    }
}
