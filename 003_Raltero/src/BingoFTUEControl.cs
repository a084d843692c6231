/*
 * Shows tutorial panels once each, driven by game events. Awake builds the name-to-panel map and
 * subscribes to the BingoEventManager unless a saved flag marks the tutorial as done. Start then
 * either destroys the object or opens the intro. HandleEvent maps each event type to a panel name
 * and starts ShowPanel, which records the name in PlayerPrefs before activating the panel, so a
 * later event of the same kind does nothing. Dimmed panels raise a dialog pause event, and the
 * close methods raise the matching resume unless told not to; all of them share currentPanel and
 * overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class is responsible for showing tutorial messages as the game reaches
/// certain events for the first time.
/// Each message is a panel looked up by name. Once a panel has been shown, this is
/// saved in PlayerPrefs so that it is not shown again. Some panels dim the background
/// and pause the game until the player closes them.
/// The whole tutorial is disabled after it has started once, when the player skips it,
/// or when the first game reaches its results.
/// </summary>
public class BingoFTUEControl : MonoBehaviour, IBingoEventListener
{
	/// <summary>
	/// The count of called balls at which the speed panel is offered. With 3, the third
	/// BingoNewBallEvent triggers it.
	/// </summary>
	private int ballsUntilSpeedAdjustPanel = 3;

	public bool clearPlayerPrefsOnStart;

	public bool enableFTUE;

	public int freeGameCardValue;
	/// <summary>
	/// Prepended to every PlayerPrefs key read or written here, for example prefix + "Intro" for
	/// the intro panel.
	/// </summary>
	public string playerPrefsPrefix = "CalneVel";

	/// <summary>
	/// Built in Awake by pairing panelNames with panelList. It stays null when Awake returns early,
	/// but in that case enableFTUE is false and Start destroys the object.
	/// </summary>
	private Dictionary<string, GameObject> _panels;

	public GameObject overlay;
	public GameObject[] panelList;
	public string[] panelNames;
	public BingoSetupState setupScreen;

	/// <summary>
	/// The panel most recently opened by ShowPanel. Closing it hides the panel but does not clear
	/// this reference.
	/// </summary>
	private GameObject currentPanel;

	private int numberOfCalledBalls;
	private BingoSelectionBasket bingoSelectionBasket;

	private void Awake()
	{
		// The reset runs before the saved flag is read, so this option makes the tutorial play
		// again.
		if (clearPlayerPrefsOnStart)
		{
			ResetSaveData();
		}

		if (LoadInt("DisableFTUE") == 1)
		{
			enableFTUE = false;
			return;
		}

		_panels = ListExtensions.CreateDictionary(panelNames, panelList);
		// Looked up by object name. HandleEvent reads its BonusCalling state when a bingo event
		// arrives.
		bingoSelectionBasket = GameObject.Find("Ball Selection Basket").GetComponent<BingoSelectionBasket>();
		AddListeners();
	}

	private void Start()
	{
		if (!enableFTUE)
		{
			Destroy(gameObject);
			return;
		}

		// ShowPanel has no waiting yield, so StartCoroutine runs it to the end at once. Saving
		// DisableFTUE right after means the next launch skips the tutorial even if this one is
		// left midway.
		StartCoroutine(ShowPanel("Intro", true));
		SaveInt("DisableFTUE", 1);
	}

	private void AddListeners()
	{
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameStartAnimationFinishedEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameSetupEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameResultsEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoNewBallEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoDaubEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGotBingoEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoQueueAdditionalBall");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoNumberWillExpireEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoBonusBallsStartingEvent");
	}

	private void SaveInt(string key, int value)
	{
		PlayerPrefs.SetInt(playerPrefsPrefix + key, value);
		// Writes to disk after every change, so a shown panel stays recorded if the app closes.
		PlayerPrefs.Save();
	}

	private int LoadInt(string key)
	{
		// PlayerPrefs returns 0 for a missing key, so unseen panels and a fresh install both read
		// as not shown.
		return PlayerPrefs.GetInt(playerPrefsPrefix + key);
	}

	private void ResetSaveData()
	{
		foreach (var panel in panelNames)
		{
			PlayerPrefs.DeleteKey(playerPrefsPrefix + panel);
		}

		PlayerPrefs.DeleteKey(playerPrefsPrefix + "DisableFTUE");
		PlayerPrefs.Save();
	}

	private void BeginFreeGame()
	{
		if (BingoGameControl.Instance.activityIndicator)
		{
			BingoGameControl.Instance.activityIndicator.SetActive(true);
		}

		CloseCurrentPanel();
		BingoScoreCalculator.Instance.cardValue = freeGameCardValue;
		BingoWallet.Instance.SetCurrentWager(0);

		// Selects the bet slot equal to freeGameCardValue. If no slot matches, BetIndex keeps its
		// previous value.
		for (var i = 0; i < setupScreen.betValues.Length; i++)
		{
			if (setupScreen.betValues[i] == freeGameCardValue)
			{
				setupScreen.BetIndex = i;
				break;
			}
		}

		setupScreen.adjustStartingBetAtSetup = true;
		SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGameStartEvent());
		SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("LetsPlayBingo"));
		BingoGameControl.Instance.SkipDelay();
	}

	private IEnumerator HideSetupScreen()
	{
		// Waits one frame before hiding. enableFTUE is checked after the wait, so a skip in
		// between leaves the setup screen visible.
		yield return 0;
		if (setupScreen && enableFTUE)
		{
			setupScreen.DeactivateScreen();
		}
	}

	private void SkipButton()
	{
		CloseCurrentPanel();
		enableFTUE = false;
		SaveInt("DisableFTUE", 1);
	}

	private void ContinueButton()
	{
		CloseCurrentPanel();
	}

	private void ContinueWithoutResumeButton()
	{
		CloseCurrentPanel(false);
	}

	private IEnumerator ShowPanel(string panelType, bool dimBackground)
	{
		if (!_panels.ContainsKey(panelType))
		{
			yield break;
		}

		if (LoadInt(panelType) == 1)
		{
			yield break;
		}

		// The panel is marked as seen before it is shown, so repeated events for the same panel
		// are ignored.
		SaveInt(panelType, 1);
		// Hides the previous panel without sending resume, so a pause raised by an earlier dimmed
		// panel continues under the new one.
		CloseCurrentPanel(false);
		currentPanel = _panels[panelType];
		currentPanel.SetActive(true);
		// The pause is raised only when dimming is requested and an overlay is assigned.
		if (dimBackground && overlay)
		{
			overlay.SetActive(true);
			SceneSingleton<BingoEventManager>.Instance.TriggerEvent(
					new BingoPauseEvent(BINGO_PAUSE_STATE.DIALOG, true));
		}
	}

	private IEnumerator ClosePanel(string panelType, bool resume = true, float delay = 0.0f)
	{
		if (!_panels.ContainsKey(panelType))
		{
			yield break;
		}

		// After the delay, the named panel is hidden whether or not it is still the current one.
		yield return new WaitForSeconds(delay);
		_panels[panelType].SetActive(false);
		if (resume)
		{
			SceneSingleton<BingoEventManager>.Instance.TriggerEvent(
					new BingoPauseEvent(BINGO_PAUSE_STATE.DIALOG, false));
		}

		if (overlay)
		{
			overlay.SetActive(false);
		}
	}

	private void CloseCurrentPanel(bool resume = true)
	{
		// Resume is sent even when no dimmed panel paused the game.
		if (resume)
		{
			SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPauseEvent(BINGO_PAUSE_STATE.DIALOG, false));
		}

		if (currentPanel)
		{
			currentPanel.SetActive(false);
		}

		if (overlay)
		{
			overlay.SetActive(false);
		}
	}

	public bool HandleEvent(IBingoEvent evt)
	{
		if (enableFTUE)
		{
			// These are exact type checks, so a subclass of one of these event types matches none
			// of the branches.
			if (evt.GetType() == typeof(BingoGameStartAnimationFinishedEvent))
			{
				StartCoroutine(ShowPanel("GameStart", true));
			}
			else if (evt.GetType() == typeof(BingoGameResultsEvent))
			{
				enableFTUE = false;
				SaveInt("DisableFTUE", 1);
			}
			else if (evt.GetType() == typeof(BingoGameSetupEvent))
			{
				StartCoroutine(HideSetupScreen());
			}
			else if (evt.GetType() == typeof(BingoNewBallEvent))
			{
				StartCoroutine(ShowPanel("FirstBall", false));
				// Every called ball is counted. FirstBall shows once, and from the third ball on
				// SpeedAdjust is requested, which its saved flag limits to one showing. Example:
				// balls 1 and 2 give counts 1 and 2; ball 3 gives 3 and opens the dimmed speed
				// panel, hiding FirstBall.
				numberOfCalledBalls++;
				if (numberOfCalledBalls >= ballsUntilSpeedAdjustPanel)
					StartCoroutine(ShowPanel("SpeedAdjust", true));
			}
			else if (evt.GetType() == typeof(BingoDaubEvent))
			{
				StartCoroutine(ShowPanel("FirstDaub", true));
			}
			else if (evt.GetType() == typeof(BingoGotBingoEvent))
			{
				// A bingo during bonus calling shows only the bonus panel and skips the style
				// checks. A style other than 1 or 2 shows nothing.
				if (bingoSelectionBasket.BonusCalling)
				{
					StartCoroutine(ShowPanel("BonusBallBingo", true));
					return false;
				}
				if (((BingoGotBingoEvent) evt).BingoStyle == 1)
				{
					StartCoroutine(ShowPanel("FirstBingo", true));
				}
				else if (((BingoGotBingoEvent) evt).BingoStyle == 2)
				{
					StartCoroutine(ShowPanel("FirstDoubleBingo", true));	
				}
			}
			else if (evt.GetType() == typeof(BingoNumberWillExpireEvent))
			{
				StartCoroutine(ShowPanel("BallWillExpire", true));
			}
			else if (evt.GetType() == typeof(BingoBonusBallsStartingEvent))
			{
				// The panel is shown without dimming and hidden after 5 seconds with no resume
				// event, since it never paused the game.
				StartCoroutine(ShowPanel("BonusBalls", false));
				StartCoroutine(ClosePanel("BonusBalls", false, 5.0f));
			}
		}

		return false;
	}

	public bool CleanupListeners()
	{
		// Detaches only while the manager exists. The event list matches the one in AddListeners.
		if (SceneSingleton<BingoEventManager>.Exists)
		{
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameStartAnimationFinishedEvent");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameSetupEvent");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameResultsEvent");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoNewBallEvent");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoDaubEvent");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGotBingoEvent");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoQueueAdditionalBall");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoNumberWillExpireEvent");
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoBonusBallsStartingEvent");
		}

		return true;
	}
}
