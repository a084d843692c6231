/*
 * Holds the player's token balance, through an injected balance model and service, and the wager
 * for the next game. Each adjustment updates the local model and sends the same delta with a fixed
 * source string to the service. Model balance changes are rebroadcast as BingoUpdateBalanceEvent,
 * and a BingoGameStartEvent deducts the current wager.
 */
using UnityEngine;
using Raltero.Services.NetworkServices;
using Zenject;

//Purposely does not inherit Singleton
public class BingoWallet : MonoBehaviour, IBingoEventListener 
{
	private static BingoWallet _instance;

    private long currentWager;

    /* Winnings Display Update */
    public Camera winningsCamera;
    public Transform winningsStartTransform;
    public Transform winningsStartTransformPhone;
    
    private float winningsTime = 2.0f;
    private float winningsDelay = 1.0f;
    private Vector3 winningsStartOffset = Vector3.zero;
    /* End Winnings Display Update */

    #region Raltero
    private IBalanceModel _balanceModel;
    private IBalanceService _balanceService;
    
    private string _source = "calneVel";

    [Inject]
    public void Init(IBalanceModel balanceModel, IBalanceService balanceService)
    {
        _balanceModel = balanceModel;
        _balanceService = balanceService;
    }

    void OnEnable()
    {
        // Relies on Init having been injected before the component is enabled, since _balanceModel
        // is dereferenced here.
        _balanceModel.BalanceUpdated += TokenBalanceChanged;
    }

    void OnDisable()
    {
        _balanceModel.BalanceUpdated -= TokenBalanceChanged;
    }

    private void TokenBalanceChanged(long oldBalance, long newBalance, BalanceType balanceType = BalanceType.token)
    {
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoUpdateBalanceEvent(newBalance));
    }

    public void AdjustTokenBalance(long tokenAmount)
    { 
        _balanceModel.AddToBalance(tokenAmount, BalanceType.token);
        // The result of this call is not awaited here; the local model is updated first.
        _balanceService.UpdateBalanceAsync(tokenAmount, _source);
    }

    public long GetTokenBalance()
    {
        return _balanceModel.Balance;
    }

    #endregion
    

	public static BingoWallet Instance { 
		get {
			// Falls back to a scene search when Awake has not run yet or the object was destroyed;
			// the result is not stored in _instance.
			if (_instance == null)
            {
                return (BingoWallet)FindObjectOfType (typeof(BingoWallet));
            }

			return _instance;
		}
	}
	/* End Singleton */

	void Awake()
	{	
		_instance = this;
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameStartEvent");
	}

    
    void OnDestroy()
    {
        _instance = null;
    }

    public long GetCurrentWager()
    {
        return currentWager;
    }

	public void SetCurrentWager(long wager)
    {
        currentWager = wager;
    }

    public bool HandleEvent(IBingoEvent evt)
    {
        // A zero wager skips the deduction; otherwise the wager is subtracted as a negative delta
        // in both the model and the service.
        if(evt.GetType() == typeof(BingoGameStartEvent) && currentWager != 0)
        {
            _balanceModel.AddToBalance(-currentWager, BalanceType.token);
            _balanceService.UpdateBalanceAsync(-currentWager, _source);
        }

        return false;
    }

    public bool CleanupListeners()
    {
        if(SceneSingleton<BingoEventManager>.Exists)
        {
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameStartEvent");
        }
        return true;
    }
}
