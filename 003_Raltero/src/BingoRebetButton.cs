/*
 * Acts as a rebet button. On release it disables its collider and asks the injected balance model
 * whether the current wager can be paid in tokens. If it can't, the collider is turned back on. If
 * it can, it fires a reset, a click sound, a game start and an intro sound, in that order. After a
 * successful rebet the collider stays off until a BingoBoardResetEvent turns it back on.
 */
using UnityEngine;
using Zenject;

public class BingoRebetButton : UIButton, IBingoEventListener
{
	private global::Raltero.Services.NetworkServices.IBalanceModel _balanceModel;

    [Inject]
    public void Init(global::Raltero.Services.NetworkServices.IBalanceModel balanceModel)
    {
		_balanceModel = balanceModel;
    }

    public override void OnPress(bool isPressed)
	{
		if (!isPressed)
		{
			// The collider goes off before the balance check, so repeated presses can't send a
			// second round of events while this one runs.
			GetComponent<Collider>().enabled = false;
			if (!_balanceModel.CanWager(BingoWallet.Instance.GetCurrentWager(),global::Raltero.Services.NetworkServices.BalanceType.token))
			{
				Debug.Log("can't wager RalteroApplication.Instance.UserCanWager(" + BingoWallet.Instance.GetCurrentWager() + ")");
				GetComponent<Collider>().enabled = true;
			}
			else
			{
				// The reset fires before the start, so listeners such as the progression button
				// handle the reset first and then the start.
				SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGameResetEvent());
                SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("Click"));
                SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGameStartEvent());
                SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("LetsPlayBingo"));
			}
		}
	}

	private void Awake()
	{
        // Only the board reset event is registered, and that is what turns the collider back on
        // after a successful rebet.
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoBoardResetEvent");
	}

    public bool HandleEvent(IBingoEvent evt)
    {
        if (evt.GetType() == typeof(BingoBoardResetEvent))
        {
            GetComponent<Collider>().enabled = true;
        }
        return false;
    }

    public bool CleanupListeners()
    {
        if (SceneSingleton<BingoEventManager>.Exists)
        {
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoBoardResetEvent");
        }
        return true;
    }
}
