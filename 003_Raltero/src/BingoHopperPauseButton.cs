/*
 * Pause button for the ball hopper, enabled only while a game runs. Pausing shows a resume button,
 * hides the hopper balls and sends a PLAYER pause event. Resuming undoes all three. Its enabled
 * state also follows the game's start, finish and results events and other players' pause events.
 * The gameFinished flag keeps the button disabled after a game ends until a new game starts or the
 * game continues.
 */
using UnityEngine;

public class BingoHopperPauseButton : UIButton, IBingoEventListener
{
    public GameObject resumeButton;

    private bool gameFinished;

    void Awake()
    {
        AttachListeners();
        // Starts disabled; BingoGameStartEvent enables it.
        isEnabled = false;
    }

    void AttachListeners()
    {
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameStartEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameResultsEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameFinishedEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoContinueGameEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoPauseEvent");
    }

    /// <summary>
    /// Does nothing after the game has finished. Otherwise it disables itself, so only the resume
    /// button can unpause.
    /// </summary>
    void Pause()
    {
        if (gameFinished)
        {
            return;
        }
        isEnabled = false;
        resumeButton.SetActive(true);
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoHopperHideBallsEvent(true));
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPauseEvent(BINGO_PAUSE_STATE.PLAYER, true));
    }

    /// <summary>
    /// Also called when a game continues, so a game that ended while paused resumes with the balls
    /// shown.
    /// </summary>
    void Resume()
    {
        isEnabled = true;
        resumeButton.SetActive(false);
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoHopperHideBallsEvent(false));
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPauseEvent(BINGO_PAUSE_STATE.PLAYER, false));
    }

    public bool HandleEvent(IBingoEvent evt)
    {
        if (evt.GetType() == typeof(BingoGameStartEvent))
        {
            gameFinished = false;
            isEnabled = true;
        }

        if (evt.GetType() == typeof(BingoContinueGameEvent))
        {
            gameFinished = false;
            Resume();
        }

        // The flag is set before the unpause below is sent, so this class ignores that unpause
        // event and stays disabled. The unpause and shown balls make sure no pause outlives the
        // game.
        if (evt.GetType() == typeof(BingoGameFinishedEvent))
        {
            gameFinished = true;
            isEnabled = false;
            resumeButton.SetActive(false);
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoHopperHideBallsEvent(false));
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPauseEvent(BINGO_PAUSE_STATE.PLAYER, false));
        }

        if (evt.GetType() == typeof(BingoGameResultsEvent))
        {
            isEnabled = false;
        }

        // HELP pauses and events after the game has finished leave the button alone; a PLAYER
        // pause disables it and an unpause enables it again.
        if (evt.GetType() == typeof(BingoPauseEvent))
        {
            BingoPauseEvent pauseEvt = (BingoPauseEvent)evt;
            if (pauseEvt.PauseType == BINGO_PAUSE_STATE.HELP)
            {
                return false;
            }
            if (gameFinished)
            {
                return false;
            }

            isEnabled = !pauseEvt.IsPaused;
        }
        return false;
    }

    /// <summary>
    /// Detaches from all five events if the manager still exists.
    /// </summary>
    public bool CleanupListeners()
    {
        if (SceneSingleton<BingoEventManager>.Exists)
        {
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameStartEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameResultsEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameFinishedEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoContinueGameEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoPauseEvent");
        }
        return true;
    }
}
