/*
 * Represents one number cell on a bingo card as a pressable button with a score state and a set of
 * stamp overlays. Ball-pick events mark a matching unplayed cell as PLAYED, or show a wild preview
 * stamp. Pressing a PLAYED cell daubs it to SELECTED and raises selection, audio and daub events,
 * which the card manager turns into a daub effect. While wild mode is on, played cells show a fake
 * daub, and presses on unplayed cells go to the wild ball selection. `ListenerSetup` must be
 * called to register events and reset the state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BingoCardNumber : UIButton, IBingoEventListener
{
	private int number;

	private bool isSpecial;

	private string specialType;

	public bool centerNumber;

	public UILabel label;

	[SerializeField]
	private Color labelDefaultColor;

	protected bool showingAnticipation;

	public float anticipationScale = 1.8f;

	public float anticipationTime = 0.95f;

	public GameObject anticipationEffect;

	/// <summary>
	/// Parallel to `stampColors`: `Awake` pairs them by index into `_stamps`, so both arrays need
	/// matching order.
	/// </summary>
	public string[] stampTypes;

	public GameObject[] stampColors;

	public int cardParentIndex;

	public GameObject puzzlePiece;

	private bool isPuzzlePiece;

	private bool isPrizePuzzlePiece;

	[SerializeField]
	private BINGO_BALL_SCORE_STATE scoreState;

	/// <summary>
	/// Maps a stamp name to its overlay object. At most one overlay is active at a time.
	/// </summary>
	private Dictionary<string, GameObject> _stamps;

	private bool _wildPreview;

	public int Number
	{
		get
		{
			return number;
		}
		set
		{
			number = value;
			label.text = number.ToString();
		}
	}

	public bool IsSpecial => isSpecial;

	public string SpecialType => specialType;

	public Color LabelDefaultColor
	{
		get
		{
			return labelDefaultColor;
		}
		set
		{
			labelDefaultColor = value;
			label.color = value;
		}
	}

	public bool IsPuzzlePiece
	{
		get
		{
			return isPuzzlePiece;
		}
		set
		{
			isPuzzlePiece = value;
			puzzlePiece.SetActive(value);
		}
	}

	public bool IsPrizePuzzlePiece
	{
		get
		{
			return isPrizePuzzlePiece;
		}
		set
		{
			isPrizePuzzlePiece = value;
		}
	}

	public BINGO_BALL_SCORE_STATE ScoreState
	{
		get
		{
			return scoreState;
		}
		private set
		{
			scoreState = value;
		}
	}

	private void Awake()
	{
		_stamps = ListExtensions.CreateDictionary(stampTypes, stampColors);
	}

	/// <summary>
	/// Registers for pick, board reset and wild mode events, then resets the cell. The centre cell
	/// starts SELECTED and every other cell starts UNPLAYED.
	/// </summary>
	public void ListenerSetup(BingoEventManager instance)
	{
		instance.AddListener(this, "BingoBallPickEvent");
		instance.AddListener(this, "BingoBoardResetEvent");
		instance.AddListener(this, "BingoWildModeStartedEvent");
		instance.AddListener(this, "BingoWildModeEndedEvent");
		DoReset();
	}

	private void InitNumber()
	{
		if (centerNumber)
		{
			ChangeState(BINGO_BALL_SCORE_STATE.SELECTED);
		}
		else
		{
			ChangeState(BINGO_BALL_SCORE_STATE.UNPLAYED);
		}
	}

	public override void OnHover(bool isOver)
	{
	}

	/// <summary>
	/// Acts only on release. In wild mode only UNPLAYED cells respond, by handing themselves to the
	/// wild ball selection. Outside wild mode a PLAYED cell is daubed and any other state plays the
	/// bad-dab sound.
	/// </summary>
	public override void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			return;
		}
		if (BingoCardManager.Instance.WildMode)
		{
			if (scoreState == BINGO_BALL_SCORE_STATE.UNPLAYED)
			{
				SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("DabGood"));
				BingoCardManager.Instance.wildBallSelection.PickNumber(this);
			}
		}
		else if (scoreState == BINGO_BALL_SCORE_STATE.PLAYED)
		{
			_wildPreview = false;
			ChangeState(BINGO_BALL_SCORE_STATE.SELECTED);
			SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoNumberSelectedEvent(number));
			SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("DabGood"));
			SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoDaubEvent(this));
			if (isPuzzlePiece)
			{
				// Puzzle-piece cells need a `BingoPuzzlePieceEffect` among their children.
				StartCoroutine(base.gameObject.GetComponentInChildren<BingoPuzzlePieceEffect>().AddPuzzlePiece());
			}
		}
		else
		{
			SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("DabBad"));
		}
	}

	private void SelectWild()
	{
		ChangeStampColor("Wild", enableAnticipationEffect: true);
		_wildPreview = true;
	}

	private void UnselectWild()
	{
		if (_wildPreview)
		{
			_wildPreview = false;
			ChangeStampColor("", enableAnticipationEffect: true);
		}
	}

	/// <summary>
	/// Updates the state and the stamps. For special cells the special stamp then replaces the
	/// standard one on SELECTED, and the special type is notified of the daub.
	/// </summary>
	public void ChangeState(BINGO_BALL_SCORE_STATE newScoreState)
	{
		scoreState = newScoreState;
		UpdateVisualState(newScoreState);
		if (IsSpecial)
		{
			UpdateSpecialVisualState();
			if (newScoreState == BINGO_BALL_SCORE_STATE.SELECTED)
			{
				BingoSpecialBallType.GetType(specialType).NumberDaubed(this);
			}
		}
	}

	private void Update()
	{
		if (showingAnticipation)
		{
			UpdateAnticipation();
		}
	}

	public void ShowAnticipationEffect()
	{
		showingAnticipation = true;
		anticipationEffect.SetActive(value: true);
		ActivateAnticipation();
	}

	/// <summary>
	/// Starts the pulse at scale 1.25 and ping-pongs it to `anticipationScale` over
	/// `anticipationTime`.
	/// </summary>
	protected virtual void ActivateAnticipation()
	{
		Hashtable hashtable = new Hashtable();
		anticipationEffect.transform.localScale = Vector3.one * 1.25f;
		hashtable.Add("time", anticipationTime);
		hashtable.Add("scale", Vector3.one * anticipationScale);
		hashtable.Add("looptype", iTween.LoopType.pingPong);
		iTween.ScaleTo(anticipationEffect, hashtable);
	}

	/// <summary>
	/// Fades the pulse as it grows. With scale 1.8, alpha is 0.55 at the 1.25 start and 0 at the
	/// 1.8 peak.
	/// </summary>
	protected virtual void UpdateAnticipation()
	{
		anticipationEffect.GetComponent<UISprite>().alpha = anticipationScale - anticipationEffect.transform.localScale.x;
	}

	private void UpdateVisualState(BINGO_BALL_SCORE_STATE newScoreState)
	{
		switch (newScoreState)
		{
		case BINGO_BALL_SCORE_STATE.UNPLAYED:
			label.color = labelDefaultColor;
			ChangeStampColor("");
			break;
		case BINGO_BALL_SCORE_STATE.PLAYED:
			// A called number is only stamped as "Called" when the manager uses `clickCardToDaub`;
			// otherwise all stamps are hidden. The anticipation effect is left as it is.
			ChangeStampColor(BingoCardManager.Instance.clickCardToDaub ? "Called" : "", enableAnticipationEffect: true);
			break;
		case BINGO_BALL_SCORE_STATE.SELECTED:
			// The centre cell gets no stamp. Its collider is disabled instead, so it can no longer
			// be pressed.
			if (centerNumber)
			{
				if ((bool)GetComponent<Collider>())
				{
					GetComponent<Collider>().enabled = false;
				}
			}
			else
			{
				ChangeStampColor("Standard");
			}
			break;
		case BINGO_BALL_SCORE_STATE.FAKEDAUBED:
			ChangeStampColor("FakeDaub", enableAnticipationEffect: true);
			break;
		case BINGO_BALL_SCORE_STATE.EXPIRED:
			ChangeStampColor("Missed");
			break;
		case BINGO_BALL_SCORE_STATE.BONUS:
		case BINGO_BALL_SCORE_STATE.SPECIAL:
		default:
			break;
		}
	}

	private void UpdateSpecialVisualState()
	{
		if (scoreState == BINGO_BALL_SCORE_STATE.SELECTED)
		{
			ChangeStampColor(specialType);
		}
	}

	/// <summary>
	/// Hides every overlay and shows the one named `name`. An empty name hides them all, and an
	/// unknown non-empty name changes nothing. The anticipation effect is switched off unless
	/// `enableAnticipationEffect` is true; a true value leaves it as it is.
	/// </summary>
	public void ChangeStampColor(string name, bool enableAnticipationEffect = false)
	{
		if (!enableAnticipationEffect)
		{
			anticipationEffect.SetActive(value: false);
			showingAnticipation = false;
		}
		if (!_stamps.TryGetValue(name, out GameObject value))
		{
			if (name != "")
			{
				return;
			}
			value = null;
		}
		for (int i = 0; i < stampColors.Length; i++)
		{
			stampColors[i].SetActive(value: false);
		}
		if (value != null)
		{
			value.SetActive(value: true);
		}
	}

	private void DoReset()
	{
		InitNumber();
	}

	private void OnDestroy()
	{
	}

	public bool HandleEvent(IBingoEvent evt)
	{
		if (evt.GetType() == typeof(BingoBallPickEvent))
		{
			BingoBallPickEvent bingoBallPickEvent = (BingoBallPickEvent)evt;
			if (bingoBallPickEvent.BallPicked.Number == number)
			{
				if (scoreState == BINGO_BALL_SCORE_STATE.UNPLAYED)
				{
					// A preview pick only shows the Wild stamp and leaves the cell UNPLAYED.
					if (bingoBallPickEvent.Preview)
					{
						SelectWild();
						return false;
					}
					isSpecial = bingoBallPickEvent.BallPicked.IsSpecial;
					specialType = bingoBallPickEvent.BallPicked.SpecialType;
					ChangeState(BINGO_BALL_SCORE_STATE.PLAYED);
					// Auto-select daubs immediately through the same path as a player release.
					if (bingoBallPickEvent.AutoSelect)
					{
						OnPress(isPressed: false);
					}
				}
			}
			else if (bingoBallPickEvent.Preview)
			{
				UnselectWild();
			}
		}
		else if (evt.GetType() == typeof(BingoBoardResetEvent))
		{
			DoReset();
		}
		else if (evt.GetType() == typeof(BingoWildModeStartedEvent))
		{
			// During wild mode, PLAYED cells are shown as fake-daubed, and they return to PLAYED
			// when wild mode ends.
			if (scoreState == BINGO_BALL_SCORE_STATE.PLAYED)
			{
				ChangeState(BINGO_BALL_SCORE_STATE.FAKEDAUBED);
			}
		}
		else if (evt.GetType() == typeof(BingoWildModeEndedEvent) && scoreState == BINGO_BALL_SCORE_STATE.FAKEDAUBED)
		{
			ChangeState(BINGO_BALL_SCORE_STATE.PLAYED);
		}
		return false;
	}

	/// <summary>
	/// The parameterless interface version detaches nothing. Listeners are removed by the overload
	/// that takes the event manager, which `BingoCardManager.ClearCards` calls.
	/// </summary>
	public bool CleanupListeners()
	{
		return true;
	}

	public bool CleanupListeners(BingoEventManager instance)
	{
		if ((bool)instance)
		{
			instance.DetachListener(this, "BingoBallPickEvent");
			instance.DetachListener(this, "BingoBoardResetEvent");
			instance.DetachListener(this, "BingoWildModeStartedEvent");
			instance.DetachListener(this, "BingoWildModeEndedEvent");
		}
		return true;
	}

	/// <summary>
	/// Copies the label and the active state of each stamp by index from another cell and hides the
	/// anticipation effect. `other` needs at least as many `stampColors`.
	/// </summary>
	public void SetupFromExisting(BingoCardNumber other)
	{
		label.text = other.label.text;
		for (int i = 0; i < stampColors.Length; i++)
		{
			stampColors[i].SetActive(other.stampColors[i].activeSelf);
		}
		anticipationEffect.SetActive(value: false);
	}
}
