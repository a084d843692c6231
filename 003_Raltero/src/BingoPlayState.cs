/*
 * Drives the in-play screen of a bingo round through events from the scene's BingoEventManager.
 * The base Start registers the start, results and setup events and hides the object, and Awake
 * here adds the game-finished, reset and continue events. A start event activates the screen,
 * which resets and populates the board by triggering events and then queues the
 * start-animation-finished event after introAnimationDelay. A results or reset event deactivates
 * it. The static _actingInst points at the active screen so that the static ShowMessage can reach
 * its label; it is cleared on deactivation and on destruction.
 */
using UnityEngine;
using System.Collections;

public class BingoPlayState : BingoScreenState
{
    public GameObject MessageDisplay;
    public GameObject LetsPlayTitle;
    public float introAnimationDelay;
    public GameObject playAgainButton;
    public GameObject changeBetButton;
    public GameObject pauseButton;
    public GameObject walletDisplay;
    public GameObject winningsDisplay;
    public bool showResultsOnFinish = false;
    /// <summary>
    /// Set on activation and cleared on deactivation or destruction; ShowMessage does nothing while
    /// it is null.
    /// </summary>
    private static BingoPlayState _actingInst;

    override public void Awake()
    {
        base.Awake();
        // These three are added to the start, results and setup events that the base Start
        // registers.
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameFinishedEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameResetEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoContinueGameEvent");
    }

    override public void ActivateScreen()
    {

        gameObject.SetActive(true);
        _actingInst = this;
        if (MessageDisplay != null)
        {
            MessageDisplay.SetActive(false);
        }

        //Remove "Play Again" button before results.
        ToggleGameFinishedButtons(false);

        //Hide the board, triggered by animation end event on the display board animations.
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoBoardResetEvent());

        //initialize board
        PopulateGame();

        //Slight delay for intro target animation of the anticipation board
        StartCoroutine(TriggerAnimationFinished());
    }

    /// <summary>
    /// True shows the end-of-game controls (play again, change bet, wallet, winnings) and hides
    /// pause; false does the reverse. Each reference is checked first, so an unassigned object is
    /// skipped.
    /// </summary>
    private void ToggleGameFinishedButtons(bool toggle)
    {
        if (playAgainButton)
        {
            playAgainButton.SetActive(toggle);
        }
        if (changeBetButton)
        {
            changeBetButton.SetActive(toggle);
        }
        if (pauseButton)
        {
            //Inverse
            pauseButton.SetActive(!toggle);
        }
        if (walletDisplay)
        {
            walletDisplay.SetActive(toggle);
        }
        if (winningsDisplay)
        {
            winningsDisplay.SetActive(toggle);
        }
    }

    /// <summary>
    /// This runs on the newly activated object, so deactivating it before introAnimationDelay
    /// elapses stops the coroutine and the finished event is never queued.
    /// </summary>
    IEnumerator TriggerAnimationFinished()
    {
        yield return new WaitForSeconds(introAnimationDelay);
        SceneSingleton<BingoEventManager>.Instance.QueueEvent(new BingoGameStartAnimationFinishedEvent());
        // HideLetsPlay runs 2.5 seconds after the event is queued. It empties the title text
        // rather than hiding the object.
        Invoke("HideLetsPlay", 2.5f);
    }

    private void HideLetsPlay()
    {
        if (LetsPlayTitle != null)
        {
            LetsPlayTitle.GetComponent<UILabel>().text = "";
        }
    }

    void PopulateGame()
    {
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPopulateCardEvent());
    }

    override public void DeactivateScreen()
    {
        gameObject.SetActive(false);
        _actingInst = null;
    }

    #region IBingoEventListener implementation

    /// <summary>
    /// Each check is independent, so an event that matches none of them, such as the setup event
    /// the base registers, is ignored here. The result is false on every path.
    /// </summary>
    override public bool HandleEvent(IBingoEvent evt)
    {
        if (evt.GetType() == typeof(BingoGameStartEvent))
        {
            ActivateScreen();
        }
        if (evt.GetType() == typeof(BingoGameResultsEvent))
        {
            DeactivateScreen();
        }
        if (evt.GetType() == typeof(BingoGameResetEvent))
        {
            DeactivateScreen();
        }
        if (evt.GetType() == typeof(BingoGameFinishedEvent))
        {
            ToggleGameFinishedButtons(true);
        }
        if (evt.GetType() == typeof(BingoContinueGameEvent))
        {
            ToggleGameFinishedButtons(false);
        }
        return false;
    }

    override public bool CleanupListeners()
    {
        base.CleanupListeners();
        SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameFinishedEvent");
        SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameResetEvent");
        SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoContinueGameEvent");
        return true;
    }

    override public void OnDestroy()
    {
        // The static reference is cleared only if it still points at this instance, so destroying
        // an inactive duplicate leaves the active screen reachable.
        if (_actingInst == this)
        {
            _actingInst = null;
        }
    }

    #endregion

    public static void ShowMessage(string message)
    {
        if (_actingInst == null)
        {
            return;
        }

        _actingInst.MessageDisplay.GetComponent<UILabel>().text = message;
    }
}
