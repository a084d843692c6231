/*
 * Runs a five-card deuces-wild video poker table in Unity. It wires injected balance, audio and
 * screen services to scene objects found by name, fades the five card backs in, and then takes
 * each hand through a first deal, a hold-and-draw phase and a second deal whose winnings can go
 * into a double-up round. The current phase is kept in the firstDeal and secondDeal flags. Deal
 * gets the cards from the poker model and starts a chain of per-card animations that moves forward
 * on Messenger events (FlipNextCard, FlipBackComplete, ShrinkComplete), each counted against five
 * cards. Bet and deal controls are dimmed while cards animate and come back either at once or
 * after a one-second coroutine. In debug builds an IMGUI menu can force the cards used on the
 * second deal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Globalization;
using Cinemachine;
using Com.Casino.Games.DW;
using Com.Raltero;
using Raltero.Common.Logger;
using Raltero.Modules.Config;
using Raltero.Services.ConfigService;
using Raltero.Services.NetworkServices;
using Raltero;
using Raltero.Modules.Games;
using Raltero.Services;
using Raltero.Services.AudioManager;
using Raltero.Services.CrashAnalytics;
using Raltero.Services.ScreenManagerService;
using Zenject;
using Raltero.Common.Messenger;

/// <summary>
/// Zenject injection runs Init before Unity calls Start, so the services are already stored when
/// Start creates the poker model through the instantiator.
/// </summary>
public class DeucesWild : MonoBehaviour
{
	private IGameActivationService _gameActivationService;
	private IInstantiator _instantiatior;
	private IBalanceModel _balanceModel;
	private IBalanceService _balanceService;
	private IScreenModel _screenModel;
	
	/// <summary>
	/// Also routes both audio sources to their mixer groups, so audioSource and musicSource must be
	/// set in the inspector before injection runs. The audio manager is used only here and is not
	/// kept.
	/// </summary>
	[Inject]
	public void Init(IGameActivationService gameActivationService, IScreenModel screenModel, IInstantiator instantiator,
		IBalanceModel balanceModel, IBalanceService balanceService, IAudioManagerService audioManagerService)

	{
		_gameActivationService = gameActivationService;
		_screenModel = screenModel;
		_instantiatior = instantiator;
		_balanceModel = balanceModel;
		_balanceService = balanceService;
		
		audioSource.outputAudioMixerGroup =
			audioManagerService.GetAudioMixerGroup(AudioChannels.SFXAudioGroup);
		musicSource.outputAudioMixerGroup = 
			audioManagerService.GetAudioMixerGroup(AudioChannels.MusicAudioGroup);
	}

	/// <summary>
	/// The five dealt cards. Index i matches the scene object named "Card(i+1)".
	/// </summary>
	private DWCard[] hand;
	/// <summary>
	/// True while waiting for a new hand, when the next Deal calls FirstDeal. It is cleared after
	/// the first deal and set again when the second deal is shown.
	/// </summary>
	private bool firstDeal = true;
	/// <summary>
	/// True only during hold-and-draw, between the first and second deal. OnGUI draws the cheat
	/// menu only in this phase.
	/// </summary>
	private bool secondDeal;
	public static bool cheatLowResTablet = false;
	public static bool cheatLowResPhone = false;
	private bool allowCheats;
	private bool doubleGamePrompt;
	private bool isDoubleGame;
	/// <summary>
	/// Stays true until the session's second DEAL. Only the very first deal flips the faded-in
	/// backs directly, without flipping them back first.
	/// </summary>
	private bool openingDeal = true;
	/// <summary>
	/// Deal deals the cards but returns before any animation until the intro fade of all five backs
	/// has finished.
	/// </summary>
	private bool fadeIntroComplete;
	/// <summary>
	/// Set while cards animate or the payout panel is open. It blocks hold taps and keeps
	/// EnableDealButton from enabling DEAL.
	/// </summary>
	private bool disableCardSelection = false;
	/// <summary>
	/// Shared by the intro fade and the flip chain. Each of them resets it to 0 when it reaches the
	/// fifth card.
	/// </summary>
	private int flipCardIndex;
	public float scoreTextScale = 200;
	/// <summary>
	/// Payout of the last evaluated hand, replaced by the double game's amount after a win or final
	/// result.
	/// </summary>
	private int currentHandWinning;
	/// <summary>
	/// Built once when the component is constructed, so it keeps the screen height from that
	/// moment.
	/// </summary>
	private readonly Rect cheatMenuButtonRect = new Rect(5, Screen.height - 35, 100, 30);
	/// <summary>
	/// Static, so SetIgnoreNextBalanceUpdate can set it without an instance. tokensUpdated consumes
	/// it.
	/// </summary>
	private static bool ignoreNextBalanceUpdate = false;

	private GameObject dgGO;
	private DWPoker poker;
	private DWDoubleGame doubleGame;
	private DwPokerMessageUI messageUI;
	private DwPokerDoubleGameUI doubleGameUI;
	private DwPokerPayoutUI payout;
	DwPokerPlayingCard[] playingCards = null;
	private tk2dAnimatedSprite dealAnimation;
	private tk2dTextMesh scoreText;
	private tk2dTextMesh betText;
	private DWButton betPlusBtn;
	private DWButton betMinusBtn;
	private tk2dSprite betCenterBtn;
	private DWButton dealBtn;
	private bool showCheatButtons;
	private bool showCheatHandMenu;
	/// <summary>
	/// Cheat key picked in the menu. Deal applies it on the second deal and then clears it.
	/// </summary>
	private string selectedCheat = "";
	private DWCard[] cheatHand;
	/// <summary>
	/// Forced cards set by Cheat. When present and cheats are allowed, Deal uses them instead of
	/// SecondDeal and then nulls them.
	/// </summary>
	private DWCard[] cards;
	/// <summary>
	/// Starting value for the winnings count-up in AnimateWinnings.
	/// </summary>
	private long oldBalance;
	/// <summary>
	/// The min and max flags make a warning appear only on a second press at the limit.
	/// betWasTooHigh marks a refused increase so the next decrease hides the warning.
	/// </summary>
	private bool betAtMin = false;
	private bool betAtMax = false;
	private bool betWasTooHigh = false;
	/// <summary>
	/// Count completion events until all five cards have reported in.
	/// </summary>
	private int flipCount = 0;
	private int shrinkCount = 0;
	/// <summary>
	/// Loop condition of AnimateWinnings. It must be set true before that coroutine starts, or the
	/// coroutine ends at once.
	/// </summary>
	private bool animate = true;
	
	/// <summary>
	/// Calls OnAudioLoaded directly, which starts the card fade. Start must therefore find
	/// playingCards and messageUI before calling this.
	/// </summary>
	private void Subscribe()
	{
		Messenger.AddListener("LaunchDoubleGame", OnLaunchDoubleGame);
		Messenger.AddListener("FinishDoubleGame", OnFinishDoubleGame);
		Messenger.AddListener("FlipNextCard", OnFlipNextCard);
		Messenger.AddListener("ShrinkComplete", OnShrinkComplete);
		Messenger.AddListener("NoThanksSelected", OnNoThanksSelected);
		Messenger<string>.AddListener("DWEvent", Cheat);
		Messenger<string>.AddListener("OnShowPopup", OnShowPopup);
		OnAudioLoaded();
		_balanceModel.BalanceUpdated += tokensUpdated;
	}

	/// <summary>
	/// Mirrors Subscribe. The temporary FlipBackComplete listener is added and removed only by
	/// FlipAllCardsBack and OnFlipBackComplete.
	/// </summary>
	private void Unsubscribe()
	{
		Messenger.RemoveListener("LaunchDoubleGame", OnLaunchDoubleGame);
		Messenger.RemoveListener("FinishDoubleGame", OnFinishDoubleGame);
		Messenger.RemoveListener("FlipNextCard", OnFlipNextCard);
		Messenger.RemoveListener("ShrinkComplete", OnShrinkComplete);
		Messenger.RemoveListener("NoThanksSelected", OnNoThanksSelected);
		Messenger<string>.RemoveListener("DWEvent", Cheat);
		Messenger<string>.RemoveListener("OnShowPopup", OnShowPopup);
		_balanceModel.BalanceUpdated -= tokensUpdated;
	}

	/// <summary>
	/// Handles balance changes by showing poker.GetBalance() rather than newBalance. The ignore
	/// flag skips exactly one update.
	/// </summary>
	private void tokensUpdated(long oldBalance, long newBalance, BalanceType balanceType = BalanceType.token)
	{
		// A balance below the current bet cancels any pending skip, so the low balance is always
		// shown.
		if (newBalance < poker.GetBet())
		{
			ignoreNextBalanceUpdate = false; 
		}
		
		if (!ignoreNextBalanceUpdate && poker != null)
		{
			UpdateScoreText(poker.GetBalance());
		}
		else
		{
			// Consumes the skip: this update is not shown, and the next one will be.
			ignoreNextBalanceUpdate = false;
		}
	}

	private void OnAudioLoaded()
	{
		FadeCardsIn();

		messageUI.SetInfoMessage("Tap the DEAL button to begin a new hand.");
	}
	
	/// <summary>
	/// Marks the game as Loading, then caches scene objects by name. The named objects must exist
	/// in the scene.
	/// </summary>
	private void Start()
	{
		_gameActivationService.UpdateGameActivateState(GameActivationState.Loading);
		allowCheats = Debug.isDebugBuild;
		poker = _instantiatior.Instantiate<DWPoker>();

		GameObject topBar = GameObject.Find("TopBar");
		GameObject balanceObj = GameObject.Find("Balance");
		if (balanceObj != null)
		{
			scoreText = balanceObj.GetComponentInChildren<tk2dTextMesh>();
			if (scoreText != null)
			{
				UpdateScoreText(poker.GetBalance());
			}

			// The balance object is hidden after its text is filled in. The text mesh reference
			// stays in use for later updates.
			balanceObj.SetActive(false);

			if (scoreText.NumDrawnCharacters() > 9)
			{
				RescaleScoreText(scoreTextScale);
			}
		}

		// "#,#" with the invariant culture puts commas between thousands, so a bet of 25000 shows
		// as "25,000".
		betText = GameObject.Find("CurrentBet").GetComponent<tk2dTextMesh>();
		betText.text = poker.GetBet().ToString("#,#", CultureInfo.InvariantCulture);
		betText.Commit();

		messageUI = GameObject.Find("GameMessages").GetComponent<DwPokerMessageUI>();

		dgGO = GameObject.Find("DoubleGame");
		// The double-game panel starts inactive and is turned on by OnLaunchDoubleGame.
		dgGO.SetActiveRecursively(false);

		doubleGameUI = dgGO.GetComponent<DwPokerDoubleGameUI>();

		dealBtn = GameObject.Find("DealBtn").GetComponent<DWButton>();

		payout = GameObject.Find("Payout").GetComponent<DwPokerPayoutUI>();
		betPlusBtn = GameObject.Find("BetPlus").GetComponent<DWButton>();
		betMinusBtn = GameObject.Find("BetMinus").GetComponent<DWButton>();
		betCenterBtn = GameObject.Find("BetCenter").GetComponent<tk2dSprite>();

		playingCards = new DwPokerPlayingCard[5];
		DwPokerPlayingCard card;


		for (int i = 0; i < 5; i++)
		{
			// Names are 1-based ("Card1".."Card5"), while the array is 0-based.
			card = GameObject.Find("Card" + (i+1)).GetComponent<DwPokerPlayingCard>();
			playingCards[i] = card;
			tk2dSprite cardBack = card.transform.Find("FacedownCard").GetComponentInChildren<tk2dSprite>();
			Color c = cardBack.color;
			// Backs start fully transparent so that FadeCardsIn can bring them in one at a time.
			c.a = 0;
			cardBack.color = c;

		}
		// Subscribe starts the fade, so it runs only after the cards and UI are found.
		Subscribe();
		PlayIntroAudio();
		_gameActivationService.UpdateGameActivateState(GameActivationState.Started);

		GameObject upperGUI = GameObject.Find("UpperGUI");

		if (upperGUI != null)
		{
			DWCameraAnchor script = upperGUI.GetComponent<DWCameraAnchor>();

		}

		// Turned off again in OnDestroy.
		Input.multiTouchEnabled = true;
	}

	/// <summary>
	/// Checks every frame. Once the balance shows more than nine drawn characters, for example
	/// "12,345,678", the text mesh is scaled to scoreTextScale on both axes. Nothing here sets it
	/// back.
	/// </summary>
	private void Update()
	{

		if (scoreText != null)
		{

			if (scoreText.NumDrawnCharacters() > 9)
			{
				RescaleScoreText(scoreTextScale); 
			}
		}

	}

	private void OnDestroy()
	{
		Unsubscribe();
		Input.multiTouchEnabled = false;
	}
	
	/// <summary>
	/// Fades the back at flipCardIndex. Fade raises the index and calls back here, so the five
	/// backs fade in one after another. After the fifth, the index is reset and DEAL is enabled.
	/// </summary>
	private void FadeCardsIn()
	{
		if (flipCardIndex < 5)
		{
			tk2dSprite s = playingCards[flipCardIndex].transform.Find("FacedownCard").GetComponentInChildren<tk2dSprite>();
			StartCoroutine(Fade(s));
		}
		else
		{
			fadeIntroComplete = true;
			flipCardIndex = 0;
			dealBtn.isActive = true;
			EnableDealButton();
		}
	}

	/// <summary>
	/// Adds 0.1 alpha every 0.025 s, about ten steps or a quarter second per card, and hands over
	/// to the next card once alpha reaches 1.
	/// </summary>
	private IEnumerator Fade(tk2dSprite s)
	{
		bool loop = true;

		while (loop)
		{
			Color c = s.color;
			c.a += .1f;
			s.color = c;

			if (c.a >= 1)
			{
				loop = false;
				flipCardIndex++;
				FadeCardsIn();
			}
			
			yield return new WaitForSeconds(0.025f);
		}
	}

	/// <summary>
	/// Draws the cheat menu only in debug builds, with no modal open and during hold-and-draw.
	/// </summary>
	private void OnGUI()
	{
		if (!Debug.isDebugBuild || _screenModel.ModalState)
		{
			return;
		}

		if (!secondDeal)
		{
			return;
		}

		if (!showCheatButtons)
		{
			if (GUI.Button(cheatMenuButtonRect, "Show Cheats"))
			{
				showCheatButtons = true;
			}
			// While the menu is hidden, any pick is cleared every frame, so only a pick made while
			// the menu is open reaches Deal.
			selectedCheat = "";
		}
		else
		{
			GUILayout.BeginVertical(GUILayout.MinHeight(Screen.height - 40));

			if (GUILayout.Button("CUSTOM", GUILayout.ExpandHeight(true)))
			{
				showCheatHandMenu = !showCheatHandMenu;
			}

			if (GUILayout.Button("NaturalRoyalFlush", GUILayout.ExpandHeight(true)))
			{
				selectedCheat = "NATURAL_ROYAL_FLUSH";
			}
			if (GUILayout.Button("FourWildCards", GUILayout.ExpandHeight(true)))
			{
				selectedCheat = "FOUR_WILD_CARDS";
			}
			if (GUILayout.Button("WildRoyalFlush", GUILayout.ExpandHeight(true)))
			{
				selectedCheat = "WILD_ROYAL_FLUSH";
			}
			if (GUILayout.Button("FiveOfAKind", GUILayout.ExpandHeight(true)))
			{
				selectedCheat = "FIVE_OF_A_KIND";
			}
			if (GUILayout.Button("StraightFlush", GUILayout.ExpandHeight(true)))
			{
				selectedCheat = "STRAIGHT_FLUSH";
			}
			if (GUILayout.Button("FourOfAKind", GUILayout.ExpandHeight(true)))
			{
				selectedCheat = "FOUR_OF_A_KIND";
			}
			if (GUILayout.Button("FullHouse", GUILayout.ExpandHeight(true)))
			{
				selectedCheat = "FULL_HOUSE";
			}
			if (GUILayout.Button("Flush", GUILayout.ExpandHeight(true)))
			{
				selectedCheat = "FLUSH";
			}
			if (GUILayout.Button("Straight", GUILayout.ExpandHeight(true)))
			{
				selectedCheat = "STRAIGHT";
			}
			if (GUILayout.Button("ThreeOfAKind", GUILayout.ExpandHeight(true)))
			{
				selectedCheat = "THREE_OF_A_KIND";
			}

			GUILayout.EndVertical();

			if (GUI.Button(cheatMenuButtonRect, "Hide Cheats"))
			{
				showCheatButtons = false;
				showCheatHandMenu = false;
			}
		}

		if (showCheatHandMenu)
		{
			selectedCheat = "CUSTOM_DEBUG_HAND";
			// Shares the hand array, so each rank or suit press changes the dealt cards in place.
			cheatHand = hand;
			// Half the screen wide and centred horizontally. On a 1000 px wide screen the group
			// spans x 250 to 750, and its buttons sit at 10, 110 … 410 px, each 85 px wide.
			GUI.BeginGroup(new Rect(Screen.width * 0.5f - (Screen.width * 0.5f) * 0.5f, Screen.height * 0.75f - 50, Screen.width * 0.5f, 100));
			GUI.Box(new Rect(0, 0, Screen.width * 0.5f, 90), "Custom Hand Selection");
			//Top row is rank
			if (GUI.Button(new Rect(Screen.width * 0.01f, 20, Screen.width * 0.085f, 30), GetRankName(cheatHand[0].Rank)))
			{
				cheatHand[0] = NextCardRank(cheatHand[0]);
			}

			if (GUI.Button(new Rect(Screen.width * 0.11f, 20, Screen.width * 0.085f, 30), GetRankName(cheatHand[1].Rank)))
			{
				cheatHand[1] = NextCardRank(cheatHand[1]);
			}

			if (GUI.Button(new Rect(Screen.width * 0.21f, 20, Screen.width * 0.085f, 30), GetRankName(cheatHand[2].Rank)))
			{
				cheatHand[2] = NextCardRank(cheatHand[2]);
			}

			if (GUI.Button(new Rect(Screen.width * 0.31f, 20, Screen.width * 0.085f, 30), GetRankName(cheatHand[3].Rank)))
			{
				cheatHand[3] = NextCardRank(cheatHand[3]);
			}

			if (GUI.Button(new Rect(Screen.width * 0.41f, 20, Screen.width * 0.085f, 30), GetRankName(cheatHand[4].Rank)))
			{
				cheatHand[4] = NextCardRank(cheatHand[4]);
			}

			//Bottom row is suit
			if (GUI.Button(new Rect(Screen.width * 0.01f, 55, Screen.width * 0.085f, 30), GetSuitName(cheatHand[0].Suit)))
			{
				cheatHand[0] = NextCardSuit(cheatHand[0]);
			}

			if (GUI.Button(new Rect(Screen.width * 0.11f, 55, Screen.width * 0.085f, 30), GetSuitName(cheatHand[1].Suit)))
			{
				cheatHand[1] = NextCardSuit(cheatHand[1]);
			}

			if (GUI.Button(new Rect(Screen.width * 0.21f, 55, Screen.width * 0.085f, 30), GetSuitName(cheatHand[2].Suit)))
			{
				cheatHand[2] = NextCardSuit(cheatHand[2]);
			}

			if (GUI.Button(new Rect(Screen.width * 0.31f, 55, Screen.width * 0.085f, 30), GetSuitName(cheatHand[3].Suit)))
			{
				cheatHand[3] = NextCardSuit(cheatHand[3]);
			}

			if (GUI.Button(new Rect(Screen.width * 0.41f, 55, Screen.width * 0.085f, 30), GetSuitName(cheatHand[4].Suit)))
			{
				cheatHand[4] = NextCardSuit(cheatHand[4]);
			}

			GUI.EndGroup();
		}
		else if (selectedCheat == "CUSTOM_DEBUG_HAND")
		{
			selectedCheat = "";
		}
	}

	/// <summary>
	/// Cycles ranks 3 up to 14, then -1 (shown as "Wild Two"), then back to 3. For example 13 goes
	/// to 14, 14 to -1 and -1 to 3. Rank 2 is never produced here, and a card at 2 moves to 3.
	/// </summary>
	private DWCard NextCardRank(DWCard current)
	{
		if (current.Rank == 14)
		{
			return new DWCard(-1, current.Suit);
		}
		if (current.Rank == -1)
		{
			return new DWCard(3, current.Suit);
		}

		return new DWCard(current.Rank + 1, current.Suit);
	}

	/// <summary>
	/// Cycles suits h → s → c → d → h. Any other suit character is returned unchanged.
	/// </summary>
	private DWCard NextCardSuit(DWCard current)
	{
		char suit = current.Suit;

		switch (current.Suit)
		{
			case 'h':
				suit = 's';
				break;
			case 's':
				suit = 'c';
				break;
			case 'c':
				suit = 'd';
				break;
			case 'd':
				suit = 'h';
				break;
		}

		return new DWCard(current.Rank, suit);

	}

	/// <summary>
	/// -1 is the wild-two marker. Any other rank is used as an index into the name table.
	/// </summary>
	private string GetRankName(int rank)
	{
		string rankName = "";

		if (rank == -1)
		{
			rankName = "Wild Two";

		}
		else 
		{
			rankName = DW.CardNames[rank];
		}

		return rankName;
	}

	/// <summary>
	/// Unknown letters give an empty string.
	/// </summary>
	private string GetSuitName(char letter)
	{
		string name = "";
		switch (letter)
		{
			case 'h':
				name = "Hearts";
				break;
			case 's':
				name = "Spades";
				break;
			case 'c':
				name = "Clubs";
				break;
			case 'd':
				name = "Diamonds";
				break;
		}

		return name;

	}

	/// <summary>
	/// Maps a cheat key to a fixed five-card array in cards for the next Deal to use. An unknown
	/// key leaves cards as it was.
	/// </summary>
	private void Cheat(string payoutType)
	{

		if (!Debug.isDebugBuild) return;
		
		if (!allowCheats) return;

		switch(payoutType)
		{
		case "NATURAL_ROYAL_FLUSH":
			cards = new [] {new DWCard(10, 'h'), new DWCard(11, 'h'), new DWCard(12, 'h'), new DWCard(13, 'h'), new DWCard(14, 'h')};
				break;
		case "WILD_ROYAL_FLUSH":
			cards = new[] {new DWCard(-1, 'h'), new DWCard(11, 'h'), new DWCard(12, 'h'), new DWCard(13, 'h'), new DWCard(14, 'h')};
				break;
		case "FIVE_OF_A_KIND":
			cards = new[] {new DWCard(-1, 'h'), new DWCard(3, 's'), new DWCard(3, 'h'), new DWCard(3, 'd'), new DWCard(3, 'c')};
				break;
		case "STRAIGHT_FLUSH":
			cards = new[] {new DWCard(6, 's'), new DWCard(7, 's'), new DWCard(8, 's'), new DWCard(9, 's'), new DWCard(10, 's')};
				break;
		case "FOUR_OF_A_KIND":
			cards = new[] {new DWCard(3, 's'), new DWCard(3, 'h'), new DWCard(3, 'd'), new DWCard(3, 'c'), new DWCard(12, 'd')};
				break;
		case "FULL_HOUSE":
			cards = new[] {new DWCard(9, 's'), new DWCard(9, 'h'), new DWCard(9, 'd'), new DWCard(14, 's'), new DWCard(14, 'h')};
				break;
		case "FLUSH":
			cards = new[] {new DWCard(2, 'h'), new DWCard(6, 'h'), new DWCard(7, 'h'), new DWCard(11, 'h'), new DWCard(14, 'h')};
				break;
		case "STRAIGHT":
			cards = new[] {new DWCard(7, 'c'), new DWCard(8, 'h'), new DWCard(9, 'd'), new DWCard(10, 'c'), new DWCard(11, 'h')};
				break;
		case "THREE_OF_A_KIND":
			cards = new[] {new DWCard(12, 'c'), new DWCard(12, 'h'), new DWCard(12, 's'), new DWCard(3, 'd'), new DWCard(9, 'c')};
				break;
		case "FOUR_WILD_CARDS":
			cards = new DWCard[] {new DWCard (-1, 'c'), new DWCard (-1, 'h'), new DWCard (-1, 's'), new DWCard (-1, 'd'), new DWCard (9, 'c')};
				break;	
		case "CUSTOM_DEBUG_HAND":
			cards = cheatHand;
			break;
		}
	}

	/// <summary>
	/// Each call advances the phase. A first deal asks for a new hand, and a second deal replaces
	/// unheld cards, or uses forced cards, and then scores the hand.
	/// </summary>
	private void Deal()
	{
		if (firstDeal)
		{
			RalteroLog.BeginUserFlow(CrashAnalyticsFlow.DEAL);
		}
		messageUI.StopAllCoroutines();
		messageUI.CancelInvoke();
		messageUI.HideInfoMsg();

		PlayDeal();

		if (firstDeal)
		{
			hand = poker.FirstDeal();
		}
		else
		{
			// Cheats apply only on the second deal, since the first deal always uses FirstDeal.
			if (Debug.isDebugBuild && selectedCheat != "")
			{
				Cheat(selectedCheat);
				selectedCheat = "";
				showCheatHandMenu = false;
			}

			// Forced cards are pushed into the poker model's hand and evaluated there, so
			// CheckWinning below scores them like a real draw.
			if (cards != null && allowCheats)
			{
				hand = cards;
				poker.getHand().SetCards(cards);
				poker.getHand().EvaluateHand();
				cards = null;
			}
			else
			{
				hand = poker.SecondDeal();
			}
		}

		if (hand == null)
		{
			RalteroLog.LogError("No Hand");
			return;
		}

		disableCardSelection = true;

		// These early returns come after the cards were already dealt in the model. Only the table
		// animation is skipped.
		if (payout.isActive)
		{
			return;
		}
		
		if (!fadeIntroComplete)
		{
			return;
		}
		
		animate = true;
		PlayFlip ();
		StopAllCoroutines();
		ToggleBetAlpha(false, false);
		ToggleDealAlpha(false, false);
		currentHandWinning = 0;
		flipCardIndex = 0;
		isDoubleGame = false;
		dgGO.SetActiveRecursively(false);

		// openingDeal becomes false on the first second deal of the session and never goes back to
		// true.
		if (this.openingDeal && this.firstDeal == false) {
			this.openingDeal = false;
		}

		// Runs before the phase flags change, so each card is drawn with the phase in which it was
		// dealt.
		this.SetCardData();

		// Second deal: the round ends, the next Deal starts a new hand, and the payout is stored
		// for OnFlippedLastCard.
		if(this.secondDeal)
		{
			this.firstDeal = true;
			this.secondDeal = false;
			this.currentHandWinning = this.poker.CheckWinning();
		}
		else
		{
			// First deal: the balance is saved as the count-up starting point before any win is
			// added.
			oldBalance = poker.GetBalance();
			messageUI.ClearMessages();
			this.firstDeal = false;
			this.secondDeal = true;
			this.ResetCards(false);
			UpdateScoreText(poker.GetBalance());
		}

		// The opening deal flips forward at once. Later deals stop card animations and flip all
		// backs first, and OnFlipBackComplete then starts the forward flips.
		if (this.openingDeal) {
			OnFlipNextCard();
		} else {
			for (int j = 0; j < playingCards.Length; j++) {
				playingCards[j].GetComponent<Animation>().Stop();
			}

			FlipAllCardsBack();
		}
		}

	/// <summary>
	/// Blocked while a modal is open. Reaching the 1,000,000 cap sets betAtMax silently, and the
	/// warning appears only on a further press at the cap.
	/// </summary>
	private void IncreaseBet()
	{
		if (_screenModel.ModalState)
		{
			return;
		}
		PlayBetClick ();
		
		bool result = poker.IncreaseBet();

		if (betAtMin) 
		{
			messageUI.HideMinBetMsg();
		}
	
		betAtMin = false;

		if (poker.GetBet() == 1000000)
		{
			if (betAtMax)
			{
				messageUI.ShowLimitWarning(true);
			}

			betAtMax = true;
		}
		else if (!result)
		{
			messageUI.ShowLimitWarning(false);
			betWasTooHigh = true;
		}

		UpdateBetText();
	}

	/// <summary>
	/// Mirrors IncreaseBet at the minimum of 10. The first arrival is silent, and another press at
	/// 10 shows the minimum message.
	/// </summary>
	private void DecreaseBet()
	{
		if (_screenModel.ModalState)
		{
			return;
		}
		PlayBetClick();
		poker.DecreaseBet();

		if (betAtMax || betWasTooHigh)
		{
			messageUI.HideLimitWarningtMsg();
		}

		betAtMax = false;
		betWasTooHigh = false;
		if (poker.GetBet() == 10)
		{
			if (betAtMin)
			{
				messageUI.ShowMinBetMsg();
			}

			betAtMin = true;
		}

		UpdateBetText();
	}

	private void UpdateBetText()
	{
		int bet = poker.GetBet();
		betText.text = bet.ToString("#,#", CultureInfo.InvariantCulture);
		betText.Commit();
	}

	/// <summary>
	/// "{0:n0}" with the invariant culture gives grouped digits with no decimals, so 1234567 shows
	/// as "1,234,567".
	/// </summary>
	private void UpdateScoreText(long score)
	{
		if (scoreText != null)
		{
			scoreText.text = string.Format(CultureInfo.InvariantCulture, "{0:n0}", score);
			scoreText.Commit();
		}
	}

	/// <summary>
	/// Declining the double brings bet and deal controls back at once, with no delay.
	/// </summary>
	private void OnNoThanksSelected()
	{
		RalteroLog.LeaveBreadcrumbTrail("Declining double");
		poker.NoThanks();
		doubleGamePrompt = false;
		ToggleBetAlpha(true, true);
		ToggleDealAlpha(true, true);
	}

	private void ResetCards(bool showBack)
	{
		for (int i = 0; i < playingCards.Length; i++)
		{
			playingCards[i].Reset(showBack);
		}
	}

	private void SetCardData()
	{
		for (int i = 0; i < playingCards.Length; i++)
		{
			playingCards[i].ReflectSimCard(hand[i], false, firstDeal, openingDeal);
		}
	}

	/// <summary>
	/// Receives the tapped hold object, whose parent is the card. The card name's last digit gives
	/// the 1-based index, so this relies on the names "Card1".."Card5".
	/// </summary>
	private void ToggleCardHold(GameObject sender)
	{
		// Taps are ignored between hands, except during the double game.
		if (firstDeal && !isDoubleGame)
		{
			return;
		}
		
		if (disableCardSelection)
		{
			return;
		}

		GameObject card = sender.transform.parent.gameObject;
		DwPokerPlayingCard pCard = card.GetComponent<DwPokerPlayingCard>();
		int cardIndex = int.Parse(card.name.Substring(card.name.Length - 1));
		
		if (isDoubleGame) 
		{
			// In the double game card 1 cannot be picked. Picking any of cards 2–5 settles that
			// round at once.
			if (!doubleGameUI.gameOver && cardIndex != 1)
			{
				doubleGameUI.SetSelectedCard(pCard, cardIndex);
				CheckDoubleGameState(cardIndex);
				PlayCardHold();
			}
		}
		else
		{
			pCard.ToggleHold();
			hand[cardIndex - 1].ToggleHold();
			PlayCardHold();
		}
	}

	/// <summary>
	/// Clears holds in the hand model and hides every object tagged "CardHold".
	/// </summary>
	private void RemoveAllHolds()
	{
		for (int i = 0; i < hand.Length; i++)
		{
			hand[i].Hold = false;
		}

		GameObject[] holds = GameObject.FindGameObjectsWithTag("CardHold");
		for (int i = 0; i < holds.Length; i++)
		{
			holds[i].active = false;
		}
	}

	/// <summary>
	/// Flips the next card forward. It is called directly to start the chain and again on each
	/// "FlipNextCard" message. The sixth call resets the index and finishes the deal.
	/// </summary>
	private void OnFlipNextCard()
	{
		// During hold-and-draw, the card just flipped is held automatically if it is a wild two
		// (rank -1). This check runs on the call after that card's flip starts, including the
		// sixth.
		if (!firstDeal && flipCardIndex > 0 && playingCards[flipCardIndex - 1].getRank() == -1) 
		{
			playingCards[flipCardIndex - 1].ToggleHold();
		}

		if (flipCardIndex < 5)
		{ 
			int i = flipCardIndex++;
			playingCards[i].PlayFlipAnimation();
		}
		else 
		{
			flipCardIndex = 0;
			OnFlippedLastCard();
		}
	}

	/// <summary>
	/// Runs once all five cards face up. The !secondDeal branch means the round has just been
	/// scored.
	/// </summary>
	private void OnFlippedLastCard()
	{
		disableCardSelection = false;

		if (firstDeal && currentHandWinning == 0)
		{
			// After a losing hand the bet controls return after the one-second delay.
			ToggleBetAlpha(true, false);
		}

		if (!secondDeal)
		{
			if (currentHandWinning > 0)
			{
				doubleGamePrompt = true;
				messageUI.ShowWinMessage(poker.getHand().WinningMsg, "Would you like to double your tokens?", currentHandWinning);
				// A win is added to the local balance model, counted up on screen after 1 s, and
				// sent to the balance service.
				_balanceModel.AddToBalance(currentHandWinning, BalanceType.token);
				StartCoroutine(AnimateWinnings(currentHandWinning, 1f));
				_balanceService.UpdateBalanceAsync(currentHandWinning, "deucesWild");
			}
			else
			{
				messageUI.ShowLoseMessage(poker.getHand().WinningMsg, poker.GetBet());
				UpdateScoreText(poker.GetBalance());
			}
			RalteroLog.EndUserFlow(CrashAnalyticsFlow.DEAL);
		}
		else
		{
			messageUI.SetInfoMessage("Select which cards to hold, then tap DEAL.");
			UpdateScoreText(poker.GetBalance());
		}

		ToggleDealAlpha(true, true);
	}

	/// <summary>
	/// Flips every card face down. OnFlipBackComplete listens only until all five report back, so
	/// the listener is not left attached between deals.
	/// </summary>
	private void FlipAllCardsBack()
	{
		flipCardIndex = 0;

		for (int i = 0; i < playingCards.Length; i++)
		{
			playingCards[i].ClearHold();
		}

		Messenger.AddListener("FlipBackComplete", OnFlipBackComplete);

		for (int i = 0; i < playingCards.Length; i++)
		{
			playingCards[i].FlipCardBack();
		}

		messageUI.HideInfoMsg();
	}

	/// <summary>
	/// After the fifth flip-back, double-game mode shrinks the cards and continues in
	/// OnShrinkComplete. Otherwise it waits half a second and starts the forward flip chain.
	/// </summary>
	private void OnFlipBackComplete()
	{
		flipCount++;
		if (flipCount == 5)
		{
			flipCount = 0;
			Messenger.RemoveListener("FlipBackComplete", OnFlipBackComplete);

			if (isDoubleGame)
			{
				for (int i = 0; i < playingCards.Length; i++)
				{
					playingCards[i].ShrinkCard();
				}
			}
			else
			{
				StartCoroutine(FlipBackPause());
			}
		}
	}

	/// <summary>
	/// StopAllCoroutines cancels other coroutines on this component, such as a pending bet or deal
	/// delay, before the forward flips begin.
	/// </summary>
	private IEnumerator FlipBackPause()
	{
		yield return new WaitForSeconds(0.5f);
		StopAllCoroutines();
		OnFlipNextCard();
	}

	/// <summary>
	/// Once all five cards have shrunk, the double game deals its cards and the panel is launched
	/// with the current winnings at stake.
	/// </summary>
	private void OnShrinkComplete()
	{
		shrinkCount++;
		if (shrinkCount == 5)
		{
			shrinkCount = 0;
			DWCard[] cards = doubleGame.DealDouble();
			doubleGameUI.Launch(cards, currentHandWinning);
			messageUI.SetInfoMessage(doubleGame.getGameMsg());
		}
	}

	/// <summary>
	/// Counts the shown balance up from oldBalance to oldBalance + winnings. The step is 1, or
	/// winnings/40 in integer division when winnings exceed 50. For example, 200 gives a step of 5,
	/// about 40 ticks 0.05 s apart, and 90 gives a step of 2. The final tick shows the model
	/// balance.
	/// </summary>
	private IEnumerator AnimateWinnings(int winnings, float delay)
	{
		if (delay > 0)
		{
			yield return new WaitForSeconds(delay);
		}
		long cap = oldBalance + winnings;
		while(animate) {
			int mult = 1;
			if (winnings > 50)
			{
				mult = winnings / 40;
			}

			oldBalance += mult;
			if (oldBalance < cap)
			{
				UpdateScoreText(oldBalance);
				PlayToken (); 
				yield return new WaitForSeconds(0.05f);
			}
			else
			{
				UpdateScoreText(poker.GetBalance());
				animate = false;
			}
		
      	 }
	}

	/// <summary>
	/// Used both for the first double and for each repeat. The first call creates the double game
	/// from currentHandWinning, and later calls continue it.
	/// </summary>
	private void OnLaunchDoubleGame()
	{
		RalteroLog.LeaveBreadcrumbTrail("");
		ToggleBetAlpha(false, false);
		ToggleDealAlpha(false, false);
		// Stops any running winnings count-up, and the score line below then shows the model
		// balance.
		StopAllCoroutines();
		PlayDoubleGame();
		doubleGamePrompt = false;
		dgGO.SetActiveRecursively(true);

		if (!isDoubleGame)
		{
			this.doubleGame = this.poker.LaunchDouble(this.currentHandWinning);
		}
		else
		{
			this.poker.continueDouble();
		}
		
		ResetCards(false);
		messageUI.ClearMessages();

		UpdateScoreText(poker.GetBalance());
		// Must be set before FlipAllCardsBack, so that OnFlipBackComplete takes the shrink path
		// instead of dealing again.
		isDoubleGame = true;
		FlipAllCardsBack();
	}

	/// <summary>
	/// Also called after every double result in CheckDoubleGameState.
	/// </summary>
	private void OnFinishDoubleGame()
	{
		poker.FinishDouble();
		RalteroLog.EndUserFlow(CrashAnalyticsFlow.DOUBLE);
	}

	/// <summary>
	/// The three Delayed* methods are called through Invoke by string name, so renaming them breaks
	/// the delayed sounds with no compile error.
	/// </summary>
	private void DelayedDoubleWinSFX()
	{
		PlayDoubleGameWin();
	}

	private void DelayedDoubleLoseSFX()
	{
		PlayDoubleGameLose();
	}

	private void DelayedDoublePushSFX()
	{
		PlayDoubleGame();
	}

	/// <summary>
	/// selectedCard is 2–5, and subtracting one gives the index into the double game's cards. Each
	/// outcome schedules a sound 0.75 s later.
	/// </summary>
	private void CheckDoubleGameState(int selectedCard)
	{
		switch (doubleGame.CheckWinning(doubleGame.getCards()[selectedCard - 1]))
		{
		case DWDoubleGame.DoubleResult.Win:
		// A win keeps the prompt up so the player can double again, and the bet controls stay
		// dimmed.
		this.doubleGamePrompt = true;
		Invoke("DelayedDoubleWinSFX", 0.75f);
		this.currentHandWinning = this.doubleGame.getWinningNum();
		messageUI.ShowWinMessage(this.doubleGame.getWinningMsg(), this.doubleGame.getGameMsg(), this.doubleGame.getWinningNum());
		animate = true;
		oldBalance = poker.GetBalance();
		StartCoroutine(AnimateWinnings(doubleGame.getWinningNum(), 1f));
		ToggleBetAlpha(false, false);
		break;
	case DWDoubleGame.DoubleResult.Lose:
		this.doubleGamePrompt = false;
		Invoke("DelayedDoubleLoseSFX", 0.75f);
		this.messageUI.ShowLoseMessage(this.doubleGame.getWinningMsg(), this.currentHandWinning, true);
		this.messageUI.SetInfoMessage(this.doubleGame.getGameMsg());
		ToggleBetAlpha(true, false);
		break;
	case DWDoubleGame.DoubleResult.Push:
		this.doubleGamePrompt = false;
		this.messageUI.ShowPushMessage(this.doubleGame.getWinningMsg(), this.doubleGame.getWinningNum(), true);
		this.messageUI.SetInfoMessage(this.doubleGame.getGameMsg());
		animate = true;
		Invoke("DelayedDoublePushSFX", 0.75f);
		oldBalance = poker.GetBalance();
		StartCoroutine(AnimateWinnings(doubleGame.getWinningNum(), 1f));
		ToggleBetAlpha(true, false);
		break;
	case DWDoubleGame.DoubleResult.Final:
		this.doubleGamePrompt = false;
		Invoke("DelayedDoubleWinSFX", 0.75f);
		this.messageUI.SetFinalMessage(this.doubleGame.getGameMsg(), this.doubleGame.getWinningNum());
		this.currentHandWinning = this.doubleGame.getWinningNum();
		animate = true;
		oldBalance = poker.GetBalance();
		StartCoroutine(AnimateWinnings(doubleGame.getWinningNum(), 1f));
		ToggleBetAlpha(true, false);
		break;
		}
		// With firstDeal true, as it is after a completed hand, DEAL returns after one second.
		ToggleDealAlpha(true, false);
		OnFinishDoubleGame();
	}

	private void togglePayout()
	{
		if (!payout.isActive)
		{
			ShowPayout();
		}
		else
		{
			HidePayout();
		}
	}

	/// <summary>
	/// While the payout panel is open, DEAL, bet buttons, card taps and the double prompt buttons
	/// are all disabled.
	/// </summary>
	private void ShowPayout()
	{
		if (!payout.isActive)
		{
			RalteroLog.LeaveBreadcrumbTrail("");
			DisableDealButton();
			betPlusBtn.enabled = false;
			betMinusBtn.enabled = false;
			payout.SlideIn();
			disableCardSelection = true;
			messageUI.doubleItBtn.GetComponent<tk2dButton>().enabled = false;
			messageUI.noThanksBtn.GetComponent<tk2dButton>().enabled = false;
		}
	}

	/// <summary>
	/// Ignored while a modal is open. Bet buttons return only between hands with no double prompt
	/// pending. DEAL returns unless a double game is still running.
	/// </summary>
	private void HidePayout()
	{
		if (_screenModel.ModalState)
		{
			return;
		}

		if (!payout.isActive)
		{
			return;
		}
		disableCardSelection = false;
		payout.SlideOut();
		
		if (!isDoubleGame || doubleGameUI.gameOver)
		{
			if (firstDeal && !doubleGamePrompt) {
				betPlusBtn.enabled = true;
				betMinusBtn.enabled = true;
			}
			
			EnableDealButton();
		}

		messageUI.doubleItBtn.GetComponent<tk2dButton>().enabled = true;
		messageUI.noThanksBtn.GetComponent<tk2dButton>().enabled = true;
	}

	/// <summary>
	/// false dims to half alpha and disables at once. true with forceImmediate restores at once,
	/// and true without it defers the restore by one second through DelayToggleBetAlpha.
	/// </summary>
	private void ToggleBetAlpha(bool showFull, bool forceImmediate)
	{
		Color c;
		float alpha = 1;
		if (showFull) {
			if (forceImmediate) {
				betPlusBtn.enabled = true;
				betMinusBtn.enabled = true;
				
				alpha = 1;
			} else {
				StartCoroutine(DelayToggleBetAlpha());
				return;
			}
		} else {
			betPlusBtn.enabled = false;
			betMinusBtn.enabled = false;

			alpha = 0.5f;
		}

		c = betMinusBtn.sprite.color;
		c.a = alpha;
		betMinusBtn.sprite.color = c;

		c = betPlusBtn.sprite.color;
		c.a = alpha;
		betPlusBtn.sprite.color = c;

		c = betCenterBtn.color;
		c.a = alpha;
		betCenterBtn.color = c;

		c = betText.color;
		c.a = alpha;
		betText.color = c;

		betText.Commit();

	}

	/// <summary>
	/// Same full-alpha restore as the immediate branch of ToggleBetAlpha, one second later.
	/// StopAllCoroutines cancels it.
	/// </summary>
	private IEnumerator DelayToggleBetAlpha()
	{
		yield return new WaitForSeconds(1.0f);
		Color c;
		float alpha = 1;
		betPlusBtn.enabled = true;
		betMinusBtn.enabled = true;
				
		alpha = 1;
		c = betMinusBtn.sprite.color;
		c.a = alpha;
		betMinusBtn.sprite.color = c;

		c = betPlusBtn.sprite.color;
		c.a = alpha;
		betPlusBtn.sprite.color = c;

		c = betCenterBtn.color;
		c.a = alpha;
		betCenterBtn.color = c;

		c = betText.color;
		c.a = alpha;
		betText.color = c;

		betText.Commit();

	}
	
	/// <summary>
	/// Restores at once during hold-and-draw or when forced. Otherwise the restore waits one
	/// second. The sprite alpha is set whether or not EnableDealButton actually enables the button.
	/// </summary>
	private void ToggleDealAlpha(bool showFull, bool forceImmediate)
	{
		Color c;
		float alpha = 1;
		if (showFull) {
			if (firstDeal == false || forceImmediate) {
				EnableDealButton();
				alpha = 1;
			} else {
				StartCoroutine(DelayedToggleDealAlpha());
				return;
			}
		} else {
			DisableDealButton();

			alpha = 0.5f;
		}

		c = dealBtn.sprite.color;
		c.a = alpha;
		dealBtn.sprite.color = c;
	}

	/// <summary>
	/// Delayed form of ToggleDealAlpha's restore branch.
	/// </summary>
	private IEnumerator DelayedToggleDealAlpha()
	{
		yield return new WaitForSeconds(1.0f);
		Color c;
		float alpha = 1;
		EnableDealButton();
		alpha = 1;
		c = dealBtn.sprite.color;
		c.a = alpha;
		dealBtn.sprite.color = c;
	}

	/// <summary>
	/// Popup sounds are skipped during the double game, where CheckDoubleGameState plays its own. A
	/// push uses the lose sound.
	/// </summary>
	private void OnShowPopup(string popupType)
	{
		if (isDoubleGame)
		{
			return;
		}

		if (popupType == "PopupYouLose")
		{
			PlayLose ();
		}
		else if (popupType == "PopupYouWin")
		{
			PlayWin ();
		}
		else if (popupType == "PopupYouPush")
		{
			PlayLose ();
		}
	}

	/// <summary>
	/// Makes tokensUpdated skip the next balance change.
	/// </summary>
	public static void SetIgnoreNextBalanceUpdate()
	{
		ignoreNextBalanceUpdate = true;
	}

	public static void SetIgnoreNextBalanceUpdate(bool doIgnore)
	{
		ignoreNextBalanceUpdate = doIgnore;
	}

	/// <summary>
	/// DEAL is enabled only when card selection is allowed and the payout panel is closed. Deal
	/// sets disableCardSelection, so DEAL stays off until OnFlippedLastCard.
	/// </summary>
	public void EnableDealButton()
	{
		if (!disableCardSelection && !payout.isActive)
		{
			dealBtn.enabled = true;
		}
	}
	
	public void DisableDealButton()
	{
		dealBtn.enabled = false;
	}

	private void RescaleScoreText(float newScale)
	{
		Vector3 vScale = new Vector3(newScale, newScale, 1);
		if (scoreText != null)
		{
			scoreText.scale = vScale;
		}
	}

	/// <summary>
	/// A closed, non-generic subclass gives Unity's serializer a concrete type for the
	/// SoundName-to-clip map edited in the inspector.
	/// </summary>
	[Serializable]
	public class DWEnumSoundClipDictionary : SerializableDictionary<SoundName, AudioClip>
	{
	}

	[Serializable]
	public enum SoundName
	{
		None,
		BackgroundLoop,
		BetBtnClick,
		CardClick,
		DealClick,
		DoubleGame,
		DoubleWin,
		FlipBack,
		FlipDone,
		FlipFront,
		IntroLoop,
		Lose,
		TokenIncrease,
		Win
	}
	
	public DWEnumSoundClipDictionary gameSounds;

	public AudioSource audioSource;
	public AudioSource musicSource;
	
	//Sounds
	public void PlaySound(SoundName soundName)
	{		
		// PlayOneShot layers the clip over anything already playing on the SFX source.
		audioSource.PlayOneShot(gameSounds.dictionary[soundName]);
	}
	
	/// <summary>
	/// Plays on the source routed to the music mixer group in Init.
	/// </summary>
	private void PlayMusic(SoundName soundName)
	{		
		musicSource.PlayOneShot(gameSounds.dictionary[soundName]);
	}
	
	
	public void PlayMainMusicAudio()
	{
		PlayMusic(SoundName.BackgroundLoop);
	}
	
	public void PlayIntroAudio()
	{
		PlayMusic(SoundName.IntroLoop);
	}
	
	public void PlayFlip()
	{
		PlaySound(SoundName.FlipFront);
	}
	
	public void PlayFlipComplete()
	{
		PlaySound(SoundName.FlipDone);
	}
	
	public void PlayCardHold()
	{
		PlaySound(SoundName.CardClick);
	}
	
	public void PlayWin()
	{
		PlaySound(SoundName.Win);
	}
	
	public void PlayLose()
	{
		PlaySound(SoundName.Lose);
	}
	
	public void PlayDoubleGame()
	{
		PlaySound(SoundName.DoubleGame);
	}
	
	public void PlayDoubleGameWin()
	{
		PlaySound(SoundName.DoubleWin);
	}
	
	/// <summary>
	/// The double-game loss reuses the ordinary Lose clip.
	/// </summary>
	public void PlayDoubleGameLose()
	{
		PlaySound(SoundName.Lose);
	}
	
	/// <summary>
	/// Bet clicks reuse the CardClick clip.
	/// </summary>
	public void PlayBetClick()
	{
		PlaySound(SoundName.CardClick);
	}
	
	public void PlayToken()
	{
		PlaySound(SoundName.TokenIncrease);
	}
	
	public void PlayDeal()
	{
		PlaySound(SoundName.DealClick);
	}
}
