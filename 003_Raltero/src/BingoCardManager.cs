/*
 * Builds and manages the bingo cards on screen. Cards are spawned one per frame after a
 * balls-populated event, laid out according to `cardDisplayType`, and then turned into swipe input
 * that fires card-switch events. Daub events become daub effects, and a game reset clears the
 * cards. `cardList` is the shared state: `ClearCards` re-creates it with one slot per selected
 * card, and `SetupCards` fills those slots by index. That means `ClearCards` (from `Awake`, a
 * reset or a re-enable) has to run before `SetupCards`. The `WildMode` property broadcasts
 * wild-mode start and end events that each `BingoCardNumber` reacts to.
 */
using FacebookMiniJSON;
using Games.CalneVel;
using Games.CalneVel.ScriptedBonus;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class BingoCardManager : MonoBehaviour, IBingoEventListener
{
	public enum CARD_DISPLAY_TYPE
	{
		SHOW_ALL,
		SHOW_SINGLE,
		SHOW_DOUBLE,
		SHOW_ALL_ANIMATED
	}

	/// <summary>
	/// Chooses the layout branch in `SpawnCard`, whether swiping and toggle buttons apply, and
	/// whether cards slide in with a dealing animation.
	/// </summary>
	public CARD_DISPLAY_TYPE cardDisplayType;

	/// <summary>
	/// Indexed by card number, so each card slot has its own prefab and the array needs at least as
	/// many entries as `SelectedCards`.
	/// </summary>
	public GameObject[] cardPrefabs;

	public Transform[] cardToggleButtonPositions;

	public GameObject[] cardToggleButtonPrefabs;

	public GameObject[] switchArrows;

	private GameObject[] cardToggleButtons = new GameObject[0];

	/// <summary>
	/// Zero-based slots holding the spawned cards. It is replaced by `ClearCards` with a new array
	/// of `SelectedCards` length, and set to null by `DestroyCards`.
	/// </summary>
	public BingoCard[] cardList;

	/// <summary>
	/// One array shared by every spawned card through `BingoCard.CardPositions`. It is allocated
	/// lazily to `cardPrefabs.Length` and kept across respawns.
	/// </summary>
	private Vector3[] cardPositions;

	public float cardWidth = 250f;

	public float cardHeight = 250f;

	public float cardSpacing = 20f;

	public float cardPostScale = 1f;

	public GameObject daubEffect;

	public GameObject xpEffect;

	public BingoWildBallSelection wildBallSelection;

	public bool phoneLayout;

	public bool clickCardToDaub;

	public Transform puzzlePieceAnimTarget;

	public float daubEffectZPosition = -80f;

	public bool scriptedBonusEnabled;

	/// <summary>
	/// Reset to 0 when setup starts and counted up as each card spawns. Swiping and the arrow logic
	/// only work once it exceeds 2.
	/// </summary>
	private int totalCards = 1;

	private int currentCard = 1;

	private bool _allowSwipe = true;

	/// <summary>
	/// Lets `OnEnable` skip the first enable, because `Awake` has already cleared and the first
	/// cards are spawned by `BingoBallsPopulatedEvent`.
	/// </summary>
	private bool firstTime = true;

	private static BingoCardManager _instance;

	/// <summary>
	/// Finger being tracked for a swipe; -1 means no finger is tracked.
	/// </summary>
	private int swipeTouchID = -1;

	private int swipeXStart = -1;

	/// <summary>
	/// Minimum horizontal travel in screen pixels for a touch to count as a swipe.
	/// </summary>
	private int swipeThreshold = 40;

	private IScriptedBonusService _scriptedBonusService;

	private bool _wildMode;

	public bool AllowSwipe
	{
		get
		{
			return _allowSwipe;
		}
		set
		{
			_allowSwipe = value;
		}
	}

	/// <summary>
	/// `_instance` is only set by a manager whose `phoneLayout` matches the current toolbar. When
	/// it is unset, the getter searches the scene, which can return whichever manager Unity finds
	/// first.
	/// </summary>
	public static BingoCardManager Instance
	{
		get
		{
			if (_instance == null)
			{
				return (BingoCardManager)FindObjectOfType(typeof(BingoCardManager));
			}
			return _instance;
		}
	}

	[Inject]
	public void Init(IScriptedBonusService scriptedBonusService)
	{
		_scriptedBonusService = scriptedBonusService;
	}

	/// <summary>
	/// Listeners are attached before clearing so that reset, switch and daub events reach this
	/// manager from the start.
	/// </summary>
	private void Awake()
	{
		AttachListeners();
		ClearCards();
		if (BingoGameControl.Instance.IsPhoneToolbar == phoneLayout)
		{
			_instance = this;
		}
	}

	private void OnDestroy()
	{
		DestroyCards();
		_instance = null;
	}

	private void AttachListeners()
	{
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameResetEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoSwitchCardEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoDaubEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoBallsPopulatedEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameFinishedEvent");
	}

	/// <summary>
	/// On later re-enables, old cards are torn down and rebuilt from the current `SelectedCards`.
	/// </summary>
	private void OnEnable()
	{
		if (!firstTime)
		{
			ClearCards();
			StartCoroutine(SetupCards());
		}
		firstTime = false;
	}

	/// <summary>
	/// Spawns one card per frame, hides the activity indicator, plays the dealing animation in
	/// animated mode, and then builds toggle buttons. It relies on `cardList` already having
	/// `SelectedCards` slots.
	/// </summary>
	private IEnumerator SetupCards()
	{
		// Waits one frame before reading the score calculator and spawning.
		yield return 0;
		BingoScoreCalculator scoreCalc = BingoScoreCalculator.Instance;
		totalCards = 0;
		// Upper bound is exclusive, so the bonus card index is in 0..SelectedCards-1. For example,
		// with 4 cards it is 0 to 3.
		int scriptedBonusRandomCard = UnityEngine.Random.Range(0, scoreCalc.SelectedCards);
		string scriptedBonus = "";
		// Only the first scripted bonus in the list is used, and it goes to exactly one randomly
		// chosen card.
		if (scriptedBonusEnabled && _scriptedBonusService != null)
		{
			List<string> scriptedBonuses = _scriptedBonusService.GetScriptedBonuses();
			if (scriptedBonuses.Count > 0)
			{
				scriptedBonus = scriptedBonuses[0];
			}
		}
		for (int i = 0; i < scoreCalc.SelectedCards; i++)
		{
			if (scriptedBonusEnabled && scriptedBonus != "" && i == scriptedBonusRandomCard)
			{
				SpawnCard(i, scoreCalc.SelectedCards, scriptedBonus);
			}
			else
			{
				SpawnCard(i, scoreCalc.SelectedCards);
			}
			totalCards++;
			yield return 0;
		}
		if ((bool)BingoGameControl.Instance.activityIndicator)
		{
			BingoGameControl.Instance.activityIndicator.SetActive(value: false);
		}
		// Cards were parked off-screen by `SpawnCard`. Enabling their tweeners sends them to their
		// stored positions one after another, 0.1 s apart, with a deal sound for each.
		if (cardDisplayType == CARD_DISPLAY_TYPE.SHOW_ALL_ANIMATED)
		{
			BingoCard[] array = cardList;
			foreach (BingoCard bingoCard in array)
			{
				SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("DealCard"));
				UITweener[] componentsInChildren = bingoCard.gameObject.GetComponentsInChildren<UITweener>();
				foreach (UITweener uITweener in componentsInChildren)
				{
					uITweener.enabled = true;
				}
				yield return new WaitForSeconds(0.1f);
			}
		}
		InitCardToggles(scoreCalc.SelectedCards);
	}

	/// <summary>
	/// `cardNumber` is a zero-based index here, while `BingoCard.CardNumber` is one-based.
	/// </summary>
	public BingoCard GetCard(int cardNumber)
	{
		return cardList[cardNumber];
	}

	/// <summary>
	/// Returns false as soon as any number has been called but not yet daubed (PLAYED). Otherwise,
	/// including for an empty list, it returns true. FAKEDAUBED numbers count as daubed here.
	/// </summary>
	public bool AllCardsDaubed()
	{
		BingoCard[] array = cardList;
		foreach (BingoCard bingoCard in array)
		{
			BingoCardNumber[] cardNumbers = bingoCard.CardNumbers;
			foreach (BingoCardNumber bingoCardNumber in cardNumbers)
			{
				if (bingoCardNumber.ScoreState == BINGO_BALL_SCORE_STATE.PLAYED)
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Instantiates the prefab for this slot under the manager and positions it for the display
	/// type. It records the target position in the shared array and stores the card at
	/// `cardList[cardNumber]` with a one-based number. A non-null `scriptedBonusResult` is passed
	/// to the card's `BingoNumberGrid`.
	/// </summary>
	private void SpawnCard(int cardNumber, int maxCards, string scriptedBonusResult = null)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(cardPrefabs[cardNumber], Vector3.zero, base.transform.rotation);
		gameObject.transform.parent = base.transform;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = Vector3.one;
		gameObject.name = "Bingo Card #" + (cardNumber + 1);
		if (scriptedBonusResult != null)
		{
			gameObject.GetComponentInChildren<BingoNumberGrid>().scriptedBonusResult = scriptedBonusResult;
		}
		if (cardPositions == null)
		{
			cardPositions = new Vector3[cardPrefabs.Length];
		}
		if (maxCards > 1)
		{
			if (cardDisplayType == CARD_DISPLAY_TYPE.SHOW_ALL)
			{
				// Grid of five columns: the step is width plus spacing. With 250 and 20 the step
				// is 270, so index 6 sits at column 1, row 1, giving (270, -270).
				Vector3 vector = Vector3.right * (cardWidth + cardSpacing) * (float)(cardNumber % 5) + Vector3.down * (cardHeight + cardSpacing) * (float)Mathf.FloorToInt(cardNumber / 5);
				// Shifts left by half of `(maxCards-1)%5` steps. With 3 cards the shift is 270,
				// which puts the cards at -270, 0 and 270.
				vector -= Vector3.right * (cardWidth + cardSpacing) / 2f * (float)((maxCards - 1) % 5);
				gameObject.transform.localPosition += vector;
				cardPositions[cardNumber] = gameObject.transform.localPosition;
			}
			if (cardDisplayType == CARD_DISPLAY_TYPE.SHOW_ALL_ANIMATED)
			{
				// Computes the same grid position as `SHOW_ALL`, but only as the tween target. The
				// card itself starts at y 10000 and needs a `TweenPosition` on its root.
				Vector3 vector2 = Vector3.right * (cardWidth + cardSpacing) * (float)(cardNumber % 5) + Vector3.down * (cardHeight + cardSpacing) * (float)Mathf.FloorToInt(cardNumber / 5);
				vector2 -= Vector3.right * (cardWidth + cardSpacing) / 2f * (float)((maxCards - 1) % 5);
				cardPositions[cardNumber] = gameObject.transform.localPosition + vector2;
				gameObject.transform.localPosition = new Vector3(0f, 10000f, 0f);
				gameObject.GetComponent<TweenPosition>().to = cardPositions[cardNumber];
			}
			if (cardDisplayType == CARD_DISPLAY_TYPE.SHOW_DOUBLE)
			{
				if (maxCards != 1)
				{
					// Cards sit side by side, one step apart, shifted left by half a step. With
					// step 270, cards 0, 1 and 2 land at -135, 135 and 405, so the first two
					// straddle the centre.
					Vector3 vector3 = Vector3.right * (cardWidth + cardSpacing) * cardNumber;
					vector3 -= Vector3.right * (cardWidth + cardSpacing) / 2f;
					gameObject.transform.localPosition += vector3;
					// Stored through a `Vector2`, so the z component of the recorded position
					// becomes 0.
					cardPositions[cardNumber] = new Vector2(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y);
				}
				// With more than two cards only arrow 1 starts visible; with exactly two neither
				// arrow is shown. `HandleEvent` then swaps the arrows on each switch.
				if (maxCards > 2)
				{
					switchArrows[0].SetActive(value: false);
					switchArrows[1].SetActive(value: true);
				}
				else
				{
					switchArrows[0].SetActive(value: false);
					switchArrows[1].SetActive(value: false);
				}
			}
		}
		else if (cardDisplayType == CARD_DISPLAY_TYPE.SHOW_DOUBLE)
		{
			switchArrows[0].SetActive(value: false);
			switchArrows[1].SetActive(value: false);
		}
		cardList[cardNumber] = gameObject.GetComponent<BingoCard>();
		cardList[cardNumber].CardNumber = cardNumber + 1;
		cardList[cardNumber].CardPositions = cardPositions;
		// Double mode enlarges cards to 1.4 before `cardPostScale` is applied, so a post scale of
		// 0.5 gives 0.7.
		if (cardDisplayType == CARD_DISPLAY_TYPE.SHOW_DOUBLE)
		{
			gameObject.transform.localScale = new Vector3(1.4f, 1.4f, 1f);
			cardList[cardNumber].InitCardVisibilityState();
		}
		if (cardPostScale != 1f)
		{
			gameObject.transform.localScale *= cardPostScale;
		}
	}

	/// <summary>
	/// Detaches every card, grid and number from the event manager before destroying anything, so
	/// destroyed components no longer receive events. Destruction is deferred by Unity, and the new
	/// array only depends on the current `SelectedCards`.
	/// </summary>
	private void ClearCards()
	{
		for (int i = 0; i < cardList.Length; i++)
		{
			// Unity's overloaded null check also skips slots whose card has already been
			// destroyed.
			if (!(cardList[i] != null))
			{
				continue;
			}
			BingoEventManager instance = SceneSingleton<BingoEventManager>.Instance;
			BingoNumberGrid[] numberGrids = cardList[i].GetComponentsInChildren<BingoNumberGrid>(includeInactive: true);
			foreach (BingoNumberGrid bingoNumberGrid in numberGrids)
			{
				bingoNumberGrid.CleanupListeners(instance);
			}
			BingoCardNumber[] cardNumbers = cardList[i].GetComponentsInChildren<BingoCardNumber>(includeInactive: true);
			foreach (BingoCardNumber bingoCardNumber in cardNumbers)
			{
				bingoCardNumber.CleanupListeners(instance);
				foreach (Transform item in bingoCardNumber.transform)
				{
					UnityEngine.Object.Destroy(item.gameObject);
				}
				UnityEngine.Object.Destroy(bingoCardNumber);
			}
			BingoCard[] cards = cardList[i].GetComponentsInChildren<BingoCard>(includeInactive: true);
			foreach (BingoCard bingoCard in cards)
			{
				bingoCard.CleanupListeners(instance);
			}
			UnityEngine.Object.Destroy(cardList[i].gameObject);
		}
		cardList = new BingoCard[BingoScoreCalculator.Instance.SelectedCards];
	}

	/// <summary>
	/// Teardown used on destroy: it removes card components and objects without detaching their
	/// listeners, and leaves `cardList` null.
	/// </summary>
	private void DestroyCards()
	{
		for (int i = 0; i < cardList.Length; i++)
		{
			if (!(cardList[i] != null))
			{
				continue;
			}
			BingoNumberGrid[] numberGrids = cardList[i].GetComponentsInChildren<BingoNumberGrid>(includeInactive: true);
			foreach (BingoNumberGrid numberGrid in numberGrids)
			{
				UnityEngine.Object.Destroy(numberGrid);
			}
			BingoCardNumber[] cardNumbers = cardList[i].GetComponentsInChildren<BingoCardNumber>(includeInactive: true);
			foreach (BingoCardNumber cardNumber in cardNumbers)
			{
				UnityEngine.Object.Destroy(cardNumber);
			}
			BingoCard[] cards = cardList[i].GetComponentsInChildren<BingoCard>(includeInactive: true);
			foreach (BingoCard card in cards)
			{
				UnityEngine.Object.Destroy(card);
			}
			UnityEngine.Object.Destroy(cardList[i].gameObject);
		}
		cardList = null;
	}

	/// <summary>
	/// Previous toggle buttons are always destroyed. New ones are only made in single-card mode
	/// with more than one card, one per card, from `cardToggleButtonPrefabs[j]` placed at
	/// `cardToggleButtonPositions[j]`.
	/// </summary>
	private void InitCardToggles(int numCards)
	{
		for (int i = 0; i < cardToggleButtons.Length; i++)
		{
			if (cardToggleButtons[i] != null)
			{
				UnityEngine.Object.Destroy(cardToggleButtons[i]);
			}
		}
		if (cardDisplayType != CARD_DISPLAY_TYPE.SHOW_SINGLE || numCards <= 1)
		{
			return;
		}
		cardToggleButtons = new GameObject[numCards];
		for (int j = 0; j < numCards; j++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(cardToggleButtonPrefabs[j]);
			gameObject.transform.parent = cardToggleButtonPositions[j];
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localPosition = Vector3.zero;
			cardToggleButtons[j] = gameObject;
		}
	}

	/// <summary>
	/// Turns a horizontal touch swipe into a card switch. It only runs in single or double mode
	/// with more than two cards while `AllowSwipe` is set.
	/// </summary>
	private void Update()
	{
		if (!AllowSwipe || cardDisplayType == CARD_DISPLAY_TYPE.SHOW_ALL || cardDisplayType == CARD_DISPLAY_TYPE.SHOW_ALL_ANIMATED || totalCards <= 2)
		{
			return;
		}
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				Rect rect = new Rect(0f, 0f, Screen.width, Screen.height);
				if (rect.Contains(touch.position))
				{
					swipeTouchID = touch.fingerId;
					swipeXStart = Mathf.RoundToInt(touch.position.x);
				}
			}
			// Only the release of the finger that started the swipe is evaluated; other touches
			// are ignored.
			if (touch.phase != TouchPhase.Ended || touch.fingerId != swipeTouchID)
			{
				continue;
			}
			Rect rect2 = new Rect(0f, 0f, Screen.width, Screen.height);
			// Example: a start at x 100 and an end at x 180 travel 80, which exceeds 40. Because
			// the finger moved right, +1 is sent.
			if (rect2.Contains(touch.position) && Mathf.Abs(swipeXStart - touch.position.x) > (float)swipeThreshold)
			{
				if (swipeXStart < touch.position.x)
				{
					SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoSwitchCardEvent(1));
				}
				else
				{
					SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoSwitchCardEvent(-1));
				}
			}
			// The tracked finger is cleared on release whether or not a swipe fired.
			swipeTouchID = -1;
		}
	}

	/// <summary>
	/// Special numbers may supply their own daub object. Otherwise the generic `daubEffect` is
	/// placed on the number. Either way the effect is destroyed after 3 seconds.
	/// </summary>
	private void DisplayDaubEffect(BingoCardNumber daubedObject)
	{
		GameObject gameObject = null;
		if (daubedObject.IsSpecial)
		{
			gameObject = BingoSpecialBallType.GetType(daubedObject.SpecialType).CreateDaub(daubedObject);
		}
		if (gameObject == null)
		{
			gameObject = UnityEngine.Object.Instantiate(daubEffect, daubedObject.transform.position, daubedObject.transform.rotation);
			// Assigning the parent keeps the world scale and changes the local scale, so the
			// prefab's local scale is saved here and restored afterwards.
			Vector3 localScale = gameObject.transform.localScale;
			gameObject.transform.parent = daubedObject.transform.parent;
			// Pushes the effect along local z by `daubEffectZPosition` (-80 by default) relative
			// to the number.
			gameObject.transform.localPosition += Vector3.forward * daubEffectZPosition;
			gameObject.transform.localScale = localScale;
			StartCoroutine(DisplayXPEffect(daubedObject, 0f));
		}
		else
		{
			StartCoroutine(DisplayXPEffect(daubedObject, 1f));
		}
		UnityEngine.Object.Destroy(gameObject, 3f);
	}

	private IEnumerator DisplayXPEffect(BingoCardNumber num, float delay)
	{
		yield return new WaitForSeconds(delay);
	}

	/// <summary>
	/// Ignores every event while inactive in the hierarchy and always returns false.
	/// </summary>
	public bool HandleEvent(IBingoEvent evt)
	{
		if (!base.gameObject.activeInHierarchy)
		{
			return false;
		}
		if (evt.GetType() == typeof(BingoBallsPopulatedEvent))
		{
			StartCoroutine(SetupCards());
		}
		if (evt.GetType() == typeof(BingoSwitchCardEvent))
		{
			BingoSwitchCardEvent bingoSwitchCardEvent = (BingoSwitchCardEvent)evt;
			currentCard = bingoSwitchCardEvent.SelectedCard;
			// With more than two cards, a positive selected card shows arrow 1 and any other value
			// shows arrow 0.
			if (totalCards > 2)
			{
				if (currentCard > 0)
				{
					switchArrows[0].SetActive(value: false);
					switchArrows[1].SetActive(value: true);
				}
				else
				{
					switchArrows[0].SetActive(value: true);
					switchArrows[1].SetActive(value: false);
				}
			}
		}
		if (evt.GetType() == typeof(BingoDaubEvent))
		{
			DisplayDaubEffect(((BingoDaubEvent)evt).CardNum);
		}
		if (evt.GetType() == typeof(BingoGameResetEvent))
		{
			ClearCards();
		}
		return false;
	}

	public bool CleanupListeners()
	{
		// Checks that the event manager still exists, so this can run during scene teardown
		// without re-creating it.
		if (SceneSingleton<BingoEventManager>.Exists)
		{
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameResetEvent");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoDaubEvent");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoSwitchCardEvent");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoBallsPopulatedEvent");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameFinishedEvent");
		}
		return true;
	}

	/// <summary>
	/// The setter broadcasts the start or end event before storing the flag, so listeners reading
	/// `WildMode` during that event see the old value. Setting the same value again broadcasts
	/// again.
	/// </summary>
	public bool WildMode
	{
		get
		{
			return _wildMode;
		}
		set
		{
			if (value)
			{
				SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoWildModeStartedEvent());
			}
			else
			{
				SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoWildModeEndedEvent());
			}
			_wildMode = value;
		}
	}
}
