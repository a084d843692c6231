/*
 * Drives a bingo round over an event bus. It listens for game events, moves through INITIALIZING,
 * SETUP, PLAYING and RESULTS, and while playing emits a new-ball event every gameSpeed seconds.
 * Pausing is kept as a set of reasons in a bit field, so play stays held until every reason is
 * cleared, and a toggle event marks only the first pause and the last unpause. Extra-ball requests
 * go through an async store lookup and a purchase dialog, and the outcome comes back as a response
 * event that this class counts. Awake and the handlers use the services passed to Init, so Init
 * must run first.
 */
using System;
using UnityEngine;

using Modules.Game.Scripts.App;
using FrameLib.Unity;
using Games.CalneVel.Conductor;
using Games.CalneVel.ScriptedBonus;
using Raltero.Common.Logger;
using Raltero.Modules.Games;
using Raltero.Modules.Purchases;
using Raltero.Services.CrashAnalytics;
using Raltero.Services.NetworkServices;
using Raltero.Services.Purchases;
using Raltero.Services.ScreenManagerService;
using Zenject;
using Games.CalneVel.Utils;

public class BingoGameControl : MonoBehaviour, IBingoEventListener {

	/// <summary>
	/// The extra balls popup image.  Will be displayed when the player ask to buy extra balls for the game from the Pause Menu.
	/// </summary>
	[UnityEngine.SerializeField]
	private GameObject extraBallsPopupImage;

	// Constants
	private const string GameSpeedIndexName = "GameSpeedIndex";
	private const string UserFlowBingoPlaying = "BingoPlaying";

	// startup states
	BINGO_GAME_STATE currentState = BINGO_GAME_STATE.INITIALIZING;
	public string setupMessageText = ""; // What is to be shown as the startup message?
	public string resultsMessageText = ""; // What is to be shown as the results message?
	public string resultsBadMessageText = ""; // What is to be shown as the results message if the player got a zero score?
	bool gameOver = false; // Has the game finished?
	public bool isBingomatic = false; // Determines expected size of extra balls pop up
    public float[] GameSpeeds;
	private float gameSpeed;
	/// <summary>
	/// Set on game start and cleared when the start animation finishes; while true no balls are
	/// drawn.
	/// </summary>
	private bool playingIntro = false;

	/// <summary>
	/// One bit per BINGO_PAUSE_STATE reason; any nonzero value holds ball dispatch in
	/// UpdatePlaying.
	/// </summary>
	Games.CalneVel.Utils.BitField pauseFlags = new Games.CalneVel.Utils.BitField();

	/// <summary>
	/// Seconds gathered since the last ball, compared against gameSpeed each playing frame.
	/// </summary>
	private float timeSinceLastBall;
	/// <summary>
	/// Counts successful extra-ball and rocket purchases this round, is passed to the purchase
	/// lookups, and is zeroed by BingoGameResetEvent.
	/// </summary>
	private int timesExtraPurchased = 0;

	//State Information

	public BINGO_GAME_STATE CurrentState
	{
		 get 
		{
			return this.currentState;
		}
		 private set 
		{
			this.currentState = value;
		}
	}
	public int GameSpeedIndexAtStart { get; set; }
	/// <summary>
	/// Stored in PlayerPrefs. Reading it also sets the gameSpeed field, so this getter is what
	/// loads the saved speed.
	/// </summary>
	public int GameSpeedIndex {
		get {
			if (!PlayerPrefs.HasKey (GameSpeedIndexName)) {
				// The default is the middle entry: with five speeds, (5 + 1) / 2 - 1 = 2, which is
				// 4.0 seconds in the built-in table.
				PlayerPrefs.SetInt (GameSpeedIndexName, (GameSpeeds.Length + 1) / 2 - 1);
			}
			gameSpeed = GameSpeeds [PlayerPrefs.GetInt (GameSpeedIndexName)];
			return PlayerPrefs.GetInt (GameSpeedIndexName);
		}
		set {
			// Out-of-range indices are ignored with no change and no event.
			if (value < 0 || value >= GameSpeeds.Length) {
				return;
			}

			int oldValue = (PlayerPrefs.HasKey (GameSpeedIndexName)) ? PlayerPrefs.GetInt (GameSpeedIndexName) : 0;

			// Analytics gets the 1-based index, plus 1 when the index rose; any other change
			// reports -1.
			_gameAnalyticsService.FireBingoSpeedChange (value + 1, value > oldValue ? 1 : -1);

			gameSpeed = GameSpeeds [value];
			PlayerPrefs.SetInt (GameSpeedIndexName, value);
			// Broadcasts the new interval so other listeners can follow the speed change.
			SceneSingleton<BingoEventManager>.Instance.TriggerEvent (new BingoChangeGameSpeedEvent (gameSpeed));
		}
	}
	public float GameSpeed
	{
		get {
			return gameSpeed;
		}
		set {
			gameSpeed = value;
		}
	}

	private static BingoGameControl _instance;

	public string debugLine;

	/// <summary>
	/// Falls back to a scene search when Awake has not set _instance or OnDestroy has cleared it;
	/// the search result is not stored.
	/// </summary>
	public static BingoGameControl Instance {
		get {
			if (_instance == null) {
				return (BingoGameControl)FindObjectOfType (typeof(BingoGameControl));
			} else {
				return _instance;
			}
		}
	}

	public bool GameOver {
		get {
			return gameOver;
		}
	}

	public GameObject activityIndicator;
	public GameObject mainObject;
	public GameObject helpPanel;
	public GameObject pauseOverlay;
	public GameObject inputBlocker;

	public bool tabletLayout;
	public GameObject playStatePhone;
	public GameObject playStateTablet;
	public GameObject backgroundPhone;
	public GameObject backgroundTablet;

	public bool ballsExpire = false;

	public bool autoDaubCards = false;

	// Get image names for extra balls popup
	public string[] iapImageTags;
	public Texture2D[] iapImageNames;

	public bool showMessageOnFinish = false;

	public bool useMaticMessages = false;

	public UILabel messageLabel;

	public UILabel puzzleProgressionHelpLabel;

	public UILabel helpTokensLabel;

	/// <summary>
	/// Zenject injection point. The modal subscription maps any modal screen to the APPLICATION
	/// pause reason and is removed in OnDestroy.
	/// </summary>
	[Inject]
	public void Init(IScreenModel screenModel, IGameActivationService gameActivationService, 
		IScriptedBonusService scriptedBonusService, IGameAnalyticsService gameAnalyticsService,
		IInteractivePurchaseService interactivePurchaseService, INetworkStoreService storeService) {
		_screenModel = screenModel;
		_screenModel.ModalStateChanged += OnModalStateChanged;
		_gameActivationService = gameActivationService;
		_scriptedBonusService = scriptedBonusService;
		_gameAnalyticsService = gameAnalyticsService;
		_interactivePurchaseService = interactivePurchaseService;
		_storeService = storeService;
	}

	private void OnModalStateChanged(bool isModal) {
		if (isModal) {
			PauseGame( BINGO_PAUSE_STATE.APPLICATION );

		} else {
			UnpauseGame( BINGO_PAUSE_STATE.APPLICATION );
		}
	}
	
	/// <summary>
	/// Creates a BingoGameEvents through the injector; OnDisable cleans it up and nulls it, so each
	/// enable gets a new one.
	/// </summary>
	void OnEnable() {
		if (bingoGameEvents == null) {
			bingoGameEvents = instantiator.Instantiate<BingoGameEvents>();
		}
	}
	
	void OnDisable() {
		if (bingoGameEvents != null) {
			bingoGameEvents.CleanupListeners();
			bingoGameEvents = null;
		}
	}

	/// <summary>
	/// Publishes this as the instance, supplies a default speed table, registers for the fourteen
	/// event names handled in HandleEvent, and picks the phone or tablet layout objects.
	/// </summary>
	void Awake () {
        _instance = this;
        if (GameSpeeds.Length <= 0)
        {
            // Entries are seconds between balls, slowest first.
            GameSpeeds = new float[] {11.4f, 6.7f, 4.0f, 3.2f, 2.6f};
        }

		//Register events
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameStartEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameStartRequestEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameStartResponseEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameResultsEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameSetupEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameFinishedEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameResetEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoPauseEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameStartAnimationFinishedEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoPurchaseExtraBallsRequest");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoPurchaseRocketRequest");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoContinueGameEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoPurchaseRocketResponse");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoPurchaseExtraBallsResponse");

		// Uses the injected activation service, so Init must have run before Awake.
		_gameActivationService.UpdateGameActivateState(GameActivationState.Loading);

		if (IsPhoneToolbar) {
			if (playStatePhone) {
				playStatePhone.SetActive(true);
			}
			if (playStateTablet) {
				playStateTablet.SetActive(false);
			}
			if (backgroundPhone != null) {
				backgroundPhone.SetActive(true);
			}
			if (backgroundTablet != null) {
				backgroundTablet.SetActive(false);
			}
		}
		else {
			tabletLayout = true;
			if (playStatePhone) {
				playStatePhone.SetActive(false);
			}
			if (playStateTablet) {
				playStateTablet.SetActive(true);
			}
			if (backgroundPhone != null) {
				backgroundPhone.SetActive(false);
			}
			if (backgroundTablet != null) {
				backgroundTablet.SetActive(true);
			}
		}
	}

	void Start () {
        //Make sure to disable all special panels
        //should not be needed as they are disabled in inspector.
        if (helpPanel != null)
            helpPanel.SetActive(false);

		if (helpTokensLabel)
		{
			helpTokensLabel.text = helpTokensLabel.text;
		}
	}
	
	/// <summary>
	/// Phone layout only for aspect ratios in [1.49, 1.59). For example, 960x640 gives 1.5 and is
	/// phone, while 1024x768 (1.33), 1136x640 (1.78) and any portrait screen get the tablet layout.
	/// </summary>
	public bool IsPhoneToolbar {
		get {
			float ratio = (float)Screen.width / Screen.height;

			if (ratio >= 1.49f) {
				if (ratio >= 1.59f) {
					return false;
				}
				return true;
			}

			return false;
		}
	}

	/// <summary>
	/// Gets a value indicating whether this is a  minigame (playing a minigame)
	/// </summary>
	/// <value><c>true</c> if this is a minigame; otherwise, <c>false</c>.</value>
	public bool IsMinigame
	{
		get
		{
			// The MINIGAME pause reason doubles as the minigame indicator.
			return this.pauseFlags.IsSetBit<BINGO_PAUSE_STATE>(BINGO_PAUSE_STATE.MINIGAME);
		}
	}

	private IScreenModel _screenModel;
	private IGameActivationService _gameActivationService;
	private IScriptedBonusService _scriptedBonusService;
	private IInteractivePurchaseService _interactivePurchaseService;
	private INetworkStoreService _storeService;
	private IGameAnalyticsService _gameAnalyticsService;
	
	[Inject]
	IInstantiator instantiator;

	private BingoGameEvents bingoGameEvents;

	/// <summary>
	/// Removes the modal subscription and detaches every listener on the event manager, not only
	/// this one. It then frees unused assets and clears _instance, so Instance falls back to a
	/// search.
	/// </summary>
	void OnDestroy () {
		_screenModel.ModalStateChanged -= OnModalStateChanged;
		Resources.UnloadUnusedAssets();
		// detach all game-level listeners
		SceneSingleton<BingoEventManager>.Instance.DetachAllListeners();
		GC.Collect();
		_instance = null;
	}

	/// <summary>
	/// Acts only when the panel exists and is hidden, so repeated calls do not stack HELP pauses.
	/// The pause event it sends comes back through HandleEvent and sets the HELP bit.
	/// </summary>
	public void ShowHelp(object sender, EventArgs e)
	{
		if(helpPanel)
			if(!helpPanel.activeInHierarchy)
			{
				if(BingoProgressionManager.Instance.IsPuzzleProgressionActive)
				{
					if(puzzleProgressionHelpLabel)
						puzzleProgressionHelpLabel.text = "Puzzle pieces reward bonus tokens!";
				}
				else
				{
					if(puzzleProgressionHelpLabel)
						puzzleProgressionHelpLabel.text = "Prize Balls = Extra Tokens!";
				}

				//Display the custom help panel with defined rules for extra/bonus blocks.
				helpPanel.SetActive(true);

				SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPauseEvent(BINGO_PAUSE_STATE.HELP, true)); // keep gui active
			}
	}
	
	/// <summary>
	/// Only PAUSED and PLAYING touch Time.timeScale (0 and 1). SETUP and RESULTS keep whatever
	/// scale is in effect, and any other target, such as INITIALIZING, is ignored.
	/// </summary>
	void ChangeState (BINGO_GAME_STATE targetState)
	{
		switch(targetState)
		{
		case BINGO_GAME_STATE.PAUSED:
			Time.timeScale = 0;
			currentState = targetState;
			break;
		case BINGO_GAME_STATE.PLAYING:
			Time.timeScale = 1;
			currentState = targetState;
			break;
		case BINGO_GAME_STATE.SETUP:
			currentState = targetState;
			break;
		case BINGO_GAME_STATE.RESULTS:
			currentState = targetState;
			break;
		default:
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.X))
        {
            ShowHelp(null, null);
        }
        switch(currentState)
		{
		case BINGO_GAME_STATE.PLAYING:
			UpdatePlaying();
			break;
			
		// Runs every frame while INITIALIZING. The setup event's handler moves the state to SETUP,
		// which ends this branch once that event reaches this listener.
		case BINGO_GAME_STATE.INITIALIZING:
			UpdateInitialization();
			break;
			
		default:
			break;
			
		}
	}
	
	void UpdateInitialization()
	{
		SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGameSetupEvent());
	
		_gameActivationService.UpdateGameActivateState(GameActivationState.Started);
	}

	/// <summary>
	/// Pause the game with the specified state
	/// </summary>
	/// <param name="type">Type.</param>
	protected void PauseGame(BINGO_PAUSE_STATE type)
	{
		// The prior value tells whether this is the first active pause reason.
		uint oldFlag = this.pauseFlags.value;

		this.pauseFlags.SetBit<BINGO_PAUSE_STATE>(type);

		if(type == BINGO_PAUSE_STATE.APPLICATION)
		{
			_gameAnalyticsService.FireBingoPaused(true);
		}

		// The toggle fires only when going from no reasons to some. For example, HELP then
		// APPLICATION sends one toggle, not two, and setting a bit that is already set sends
		// nothing.
		if ( oldFlag == 0 )
		{
			SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPauseToggleEvent(true));
		}
	}

	/// <summary>
	/// Unpause the game with the specified state. Note: If the game is not paused by any other pausing states then the game will unpause
	/// </summary>
	/// <param name="type">Type.</param>
	protected void UnpauseGame(BINGO_PAUSE_STATE type)
	{
		this.pauseFlags.UnsetBit<BINGO_PAUSE_STATE>(type);

		if(type == BINGO_PAUSE_STATE.APPLICATION)
		{
			_gameAnalyticsService.FireBingoPaused(false);
		}

		// The false toggle fires only when the last reason is cleared; clearing APPLICATION while
		// HELP is still set keeps play held.
		if ( this.pauseFlags.value == 0 )
		{
			SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPauseToggleEvent(false)); 
		}
	}

	void UpdatePlaying()
	{
		// Pause reasons, game over and the intro stop the timer as well as ball dispatch, so held
		// time does not count toward the next ball.
		if(pauseFlags.value > 0 || gameOver || playingIntro)
			return;
			
		// The check comes before the increment. With gameSpeed 4.0 at 60 fps, a ball fires roughly
		// every 240 frames, and the reset frame's deltaTime is added to the fresh timer.
		if(timeSinceLastBall >= gameSpeed)
		{
			timeSinceLastBall = 0;
			SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoNewBallEvent(0f));
		}
			
		timeSinceLastBall += Time.deltaTime;
	}

	// Button to quickly show a ball, bypassing the delay
	public void SkipDelay() {
		// The next UpdatePlaying finds the timer at the threshold and draws a ball at once, if
		// nothing is holding play.
		timeSinceLastBall = gameSpeed;
	}

	/// <summary>
	/// Answers every rocket request with a failed response, whatever the count; a failed response
	/// does not raise timesExtraPurchased.
	/// </summary>
	private void QueryForRocketPurchase(int timesPurchased)
	{
		// all rockets should be turned off
		SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPurchaseRocketResponse(false));
	}

	/// <summary>
	/// Gets the rocket purchase ID.
	/// </summary>
	/// <returns>The rocket purchase ID.</returns>
	private string GetRocketPurchaseID(int timesPurchased)
	{
		return SceneSingleton<BingoPurchaseLookup>.Instance.LookupRocketPurchaseID(BingoScoreCalculator.Instance.SelectedCards, BingoScoreCalculator.Instance.cardValue, timesPurchased);
	}

	// Calculate bogo sort purchase item for extra balls
	private void QueryForBallPurchase(int timesPurchased)
	{
		string tempPurchaseID = GetBallPurchaseID(timesPurchased);
		
		// A missing ID answers the request with a failed response and skips the store.
		if (tempPurchaseID == null) {
			UnityEngine.Debug.Log("No purchase ID returned for extra balls!");
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPurchaseExtraBallsResponse(false));
			return;
		}

        // The store lookup is asynchronous; the second callback covers a failed lookup and also
        // answers with failure.
        _storeService.GetProductBySkuAsync(tempPurchaseID, purchasableProduct =>
        {
            // Marks the product as a boost before analytics and the purchase dialog receive it.
            purchasableProduct.IsBoostPurchase = true;

            _gameAnalyticsService.FireBingoExtraBallsPurchaseBegin(purchasableProduct);

            // A new copy of the popup image is instantiated for each dialog.
            _interactivePurchaseService.PurchaseItem(purchasableProduct, "Purchase Extra Balls?", "Buy 3 extra balls to try and hit Bingo!", UnityEngine.Object.Instantiate(extraBallsPopupImage), "NOTE: This purchase is a one-time use, good for one round only.", "3 more balls are on their way!",
                (id) =>
                {
                    _gameAnalyticsService.FireBingoExtraBallsPurchaseSuccess(purchasableProduct, id);
                    // This true response reaches HandleEvent, which increments
                    // timesExtraPurchased, so the next request looks up with the higher count.
                    SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPurchaseExtraBallsResponse(true));
                },
                (error) =>
                {
                    // The error path only reports to analytics and sends no response event.
                    _gameAnalyticsService.FireBingoExtraBallsPurchaseFail(purchasableProduct, error);
                },
                () =>
                {
                    _gameAnalyticsService.FireBingoExtraBallsPurchaseCancel(purchasableProduct);
                    Debug.Log("Purchasing bingo balls cancelled!");
                    SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPurchaseExtraBallsResponse(false));
                });
        }, () =>
            {
                Debug.Log("Purchasing bingo balls failed!");
                SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPurchaseExtraBallsResponse(false));
            });
    }

    /// <summary>
    /// Determine the correct item to purchase for extra balls purchases based on selected cards.
    /// </summary>
    /// <param name="timesPurchased">Times extra balls were purchased this round.</param>
    private string GetBallPurchaseID(int timesPurchased)
    {
		// Bingomatic lookups leave out the selected cards and use only the card value and the
		// purchase count.
		if (isBingomatic) {
			return SceneSingleton<BingoPurchaseLookup>.Instance.LookupExtraBallBingomaticPurchaseID(BingoScoreCalculator.Instance.cardValue, timesPurchased);
		}

		return SceneSingleton<BingoPurchaseLookup>.Instance.LookupExtraBallPurchaseID(BingoScoreCalculator.Instance.SelectedCards, BingoScoreCalculator.Instance.cardValue, timesPurchased);
	}

	/// <summary>
	/// Starts the game without payment.
	/// </summary>
	private void StartGameRequest()
	{
		//Always skip payment.

		BoostPurchaseFailure();
		// Powerup selections are reset before the game starts, so rounds begin without boosts.
		StartGameSuccess();
	}
	
	/// <summary>
	/// Picks one product. All three options give the combo pack; otherwise the first selected of
	/// extra patterns, bonus patterns and optional balls wins, and with none selected it returns
	/// null.
	/// </summary>
	private string GetPurchaseBoostProductID() 
	{
		string message = "Selected Options:  ";
		if (BingoScoreCalculator.Instance.ExtraPatternsSelected) {
			message += "Extra Patterns, ";
		}
		
		if (BingoScoreCalculator.Instance.BonusPatternsSelected) {
			message += "Bonus Patterns, ";
		}
		
		if (BingoScoreCalculator.Instance.OptionalBallsSelected) {
			message += "Optional Balls, ";
		}

		BingoScoreCalculator bingoScoreCalc = BingoScoreCalculator.Instance;

		if (bingoScoreCalc.ExtraPatternsSelected &&
		    bingoScoreCalc.BonusPatternsSelected &&
		    bingoScoreCalc.OptionalBallsSelected) {
			return SceneSingleton<BingoPurchaseLookup>.Instance.LookupComboPackPurchaseID (
				bingoScoreCalc.SelectedCards, bingoScoreCalc.cardValue);
		} else if (bingoScoreCalc.ExtraPatternsSelected) {
			return SceneSingleton<BingoPurchaseLookup>.Instance.
				LookupExtraPatternPurchaseID(bingoScoreCalc.SelectedCards, 
				bingoScoreCalc.cardValue);
		} else if (bingoScoreCalc.BonusPatternsSelected) {
			return SceneSingleton<BingoPurchaseLookup>.Instance.LookupBonusPatternPurchaseID(
				bingoScoreCalc.SelectedCards, bingoScoreCalc.cardValue);
		} else if (bingoScoreCalc.OptionalBallsSelected) {
			return SceneSingleton<BingoPurchaseLookup>.Instance.LookupWildBallsPurchaseID(
				bingoScoreCalc.SelectedCards, bingoScoreCalc.cardValue);
		}
		
		return null;
	}
	
	private void StartGameSuccess()
	{
		// Reading GameSpeedIndex here also loads the saved speed into gameSpeed before play
		// starts.
		GameSpeedIndexAtStart = GameSpeedIndex;

		_scriptedBonusService.StartNewGame();

		SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGameStartEvent());
		SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("LetsPlayBingo"));
		if (activityIndicator) {
			activityIndicator.SetActive(false);
		}
		// Unlike activityIndicator, inputBlocker has no null check and must be assigned.
		inputBlocker.SetActive(false);
	}
	
	private void BoostPurchaseFailure()
	{
		BingoScoreCalculator.Instance.ResetPowerups();
	}
	
	private void ContinueGame()
	{
		// Clears game over, resumes PLAYING with timeScale 1 and restarts the ball timer from
		// zero.
		gameOver = false;
		ChangeState(BINGO_GAME_STATE.PLAYING);
		timeSinceLastBall = 0;
	}
	
	/// <summary>
	/// Toggles the message text.
	/// </summary>
	/// <param name="toggle">If set to <c>true</c> toggle.</param>
	private void ToggleMessageText(bool toggle)
	{
		if (messageLabel != null) {
			messageLabel.enabled = toggle;
		}
	}
	
	/// <summary>
	/// Sets the message text.
	/// </summary>
	/// <param name="text">Text.</param>
	private void SetMessageText(string text)
	{
		if (messageLabel != null) {
			messageLabel.text = text;
		}
	}

	/// <summary>
	/// Each branch is a separate if on the exact runtime type, so subclasses do not match. It
	/// always returns false.
	/// </summary>
	public bool HandleEvent(IBingoEvent evt) {
		if (evt.GetType() == typeof(BingoGameStartEvent)){
			RalteroLog.BeginUserFlow(new CrashAnalyticsFlow(UserFlowBingoPlaying));
			// Start takes effect only from SETUP; playingIntro holds ball dispatch until
			// BingoGameStartAnimationFinishedEvent clears it.
			if(currentState == BINGO_GAME_STATE.SETUP)
			{
				ToggleMessageText(false);
				
				playingIntro = true;
				
				gameOver = false;
				ChangeState(BINGO_GAME_STATE.PLAYING);
	
			}
		}

		if (evt.GetType() == typeof(BingoGameSetupEvent)){
			if (activityIndicator) {
				activityIndicator.SetActive(false);
			}
			ToggleMessageText(true);
		 	SetMessageText(this.setupMessageText);
			ChangeState(BINGO_GAME_STATE.SETUP);
		}

		if (evt.GetType() == typeof(BingoGameResultsEvent)) {
			// Results are accepted only from PLAYING; a positive total picks resultsMessageText,
			// and zero or less picks the bad message.
			if (currentState == BINGO_GAME_STATE.PLAYING) {
				ToggleMessageText(true);
				
				if (BingoScoreCalculator.Instance.GetResultsTotal() > 0) {
					SetMessageText(this.resultsMessageText);
				} else {
					SetMessageText(this.resultsBadMessageText);
				}

				ChangeState(BINGO_GAME_STATE.RESULTS);
			}
		}

		if (evt.GetType() == typeof(BingoGameResetEvent)) {
			// Reset goes back through the setup event instead of setting the state directly, and
			// starts the purchase count again.
			SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGameSetupEvent());
			timesExtraPurchased = 0;
		}

		if (evt.GetType() == typeof(BingoPauseEvent)) {
			BingoPauseEvent pauseEvent = (BingoPauseEvent)evt;
			if (pauseEvent.IsPaused) {
                this.PauseGame(pauseEvent.PauseType);
			} else {
                this.UnpauseGame(pauseEvent.PauseType);
            }
		}

		if (evt.GetType() == typeof(BingoGameFinishedEvent)){
			RalteroLog.EndUserFlow(new CrashAnalyticsFlow(UserFlowBingoPlaying));
			if (showMessageOnFinish) {
				ToggleMessageText(true);
				
				if (useMaticMessages == true) {
					// Reads cardScores[1], so the score array needs at least two entries; four or
					// more bingos show "Mega Bingo!".
					switch(BingoScoreCalculator.Instance.cardScores[1].bingosReceived) {
						case 0:
							resultsMessageText = "So Close!";
							break;
						case 1:
							resultsMessageText = "Bingo!";
							break;
						case 2:
							resultsMessageText = "Double\nBingo!";
							break;
						case 3:
							resultsMessageText = "Triple\nBingo!";
							break;
						default:
							resultsMessageText = "Mega\nBingo!";
							break;
					}
				}
				
				if (BingoScoreCalculator.Instance.GetResultsTotal() > 0) {
					SetMessageText(this.resultsMessageText);
				} else {
					SetMessageText(this.resultsBadMessageText);
				}
			}
			// Set whether or not a message is shown; UpdatePlaying draws no balls until
			// BingoContinueGameEvent.
			gameOver = true;
		}

		if (evt.GetType() == typeof(BingoContinueGameEvent)){
			ContinueGame();
			ToggleMessageText(false);
		}

		if (evt.GetType() == typeof(BingoGameStartAnimationFinishedEvent)){
			playingIntro = false;
		}

		if (evt.GetType() == typeof(BingoPurchaseExtraBallsRequest)){
			QueryForBallPurchase(timesExtraPurchased);
		}

		if (evt.GetType() == typeof(BingoPurchaseRocketRequest)){
			QueryForRocketPurchase(timesExtraPurchased);
		}

		if (evt.GetType() == typeof(BingoGameStartRequestEvent)){
			if (activityIndicator) {
				activityIndicator.SetActive(true);
			}
			StartGameRequest();
		}

		if (evt.GetType() == typeof(BingoGameStartResponseEvent)) {
			// Failure hides the indicator and resets powerups but leaves the game state as it was.
			if (((BingoGameStartResponseEvent)evt).PurchaseSuccess) {
				StartGameSuccess();
			} else {
				if (activityIndicator) {
					activityIndicator.SetActive(false);
				}
				BoostPurchaseFailure();
			}
		}

		if (evt.GetType() == typeof(BingoPurchaseExtraBallsResponse)) {
			// Extra balls and rockets share one counter.
			if (((BingoPurchaseExtraBallsResponse)evt).Response_Success)
			{
				timesExtraPurchased++;
			}
		}
		
		if (evt.GetType() == typeof(BingoPurchaseRocketResponse)) {
			if (((BingoPurchaseRocketResponse)evt).Response_Success)
			{
				timesExtraPurchased++;
			}
		}
			 
		return false;
	}

	public bool CleanupListeners ()
	{
		//Detach events
		if (SceneSingleton<BingoEventManager>.Exists) {
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameStartEvent");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameStartRequestEvent");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameStartResponseEvent");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameSetupEvent");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameResultsEvent");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameResetEvent");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoPauseEvent");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameFinishedEvent");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameStartAnimationFinishedEvent");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoPurchaseExtraBallsRequest");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoPurchaseRocketRequest");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoContinueGameEvent");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoPurchaseExtraBallsResponse");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoPurchaseRocketResponse");
		}

		return true;
	}
}
