/*
 * Drives the end-of-game panel and its countdown. When a game finishes it shows the panel and,
 * after a one-second grow-in, either offers up to three extra-ball purchases or ends the game.
 * Purchase responses, continue and kick-out events, HELP pauses and board resets all arrive
 * through HandleEvent. Flags shared with Update hold the countdown while a purchase dialogue stays
 * open. The game ends with BingoGameEndAnimationEvent, sent by a press or when the countdown runs
 * out.
 */
using System.Collections;
using UnityEngine;

public class BingoFinishButton : UIButton, IBingoEventListener
{
    /// <summary>
    /// Shows "Ending game in NN" while the countdown runs; shown when the game finishes, hidden on
    /// continue or board reset.
    /// </summary>
    public UILabel countdownLabel;

    /// <summary>
    /// True while the countdown offers a purchase; decides whether a press buys balls or ends the
    /// game.
    /// </summary>
    private bool extraBallPurchaseChance;
    /// <summary>
    /// Counts extra-ball and rocket successes this round; at three or more the countdown stops
    /// offering purchases, and a board reset sets it back to zero.
    /// </summary>
    private int timesExtraPurchased;
    /// <summary>
    /// While true the countdown does not tick; set by a purchase press and cleared once the
    /// dialogue panel is gone.
    /// </summary>
    private bool waitingOnBallPurchase;
    /// <summary>
    /// Set by a purchase response so that Update polls for the dialogue panel to close.
    /// </summary>
    private bool lookingForOpenDialogues;
    /// <summary>
    /// Set by BingoContinueGameEvent and applied only after the dialogue panel has closed.
    /// </summary>
    private bool continueGame;
    /// <summary>
    /// Flipped by each HELP pause event; while true, a finished countdown waits before sending the
    /// end animation.
    /// </summary>
    private bool helpPaused;

    public UILabel letsPlayLabel;
    public UILabel endLabel;
    public UILabel purchaseNumberLabel;
    public GameObject purchasePriceLabel;

    /// <summary>
    /// When set, a round that has used all purchases disables the button instead of turning it into
    /// an end-game button.
    /// </summary>
    public bool purchaseButtonOnly;

    public string soundClip;

    public int TimesExtraPurchased
    {
        get
        {
            return timesExtraPurchased;
        }
    }

    public bool WaitingOnBallPurchase
    {
        get
        {
            return waitingOnBallPurchase;
        }
        set
        {
            waitingOnBallPurchase = value;
        }
    }

    /// <summary>
    /// Registers for eight events, then hides the parent panel until BingoGameFinishedEvent shows
    /// it.
    /// </summary>
    void Start()
    {
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameFinishedEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameEndAnimationEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoBoardResetEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoContinueGameEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoPurchaseExtraBallsResponse");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoPurchaseRocketResponse");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoKickOutOfCountdownEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoPauseEvent");
        gameObject.transform.parent.gameObject.SetActive(false);
    }

    void Update()
    {
        // GameObject.Find only returns active objects, so this waits until no active
        // GameDialoguePanel exists, then lets the countdown tick again and applies any pending
        // continue.
        if (lookingForOpenDialogues == true && !GameObject.Find("GameDialoguePanel"))
        {
            waitingOnBallPurchase = false;
            lookingForOpenDialogues = false;
            if (continueGame == true)
            {
                ContinueGame();
            }
        }
    }

    public override void OnPress(bool isPressed)
    {
        // Acts on release. In purchase mode it requests a purchase with the current count and
        // freezes the countdown; otherwise it ends the game at once.
        if (!isPressed)
        {
            if (extraBallPurchaseChance == true)
            {
                waitingOnBallPurchase = true;
                SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPurchaseExtraBallsRequest(timesExtraPurchased));
            }
            else
            {
                StopCoroutine("Countdown");
                SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGameEndAnimationEvent());
            }

            if (soundClip != "")
            {
                SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent(soundClip));
            }
        }
    }

    /// <summary>
    /// Picks a mode from the purchase count: with 0, 1 or 2 purchases it offers another for 60
    /// seconds, at 3 or more it waits 30. It then counts down and finally sends the end animation,
    /// which HandleEvent answers by hiding the panel.
    /// </summary>
    IEnumerator Countdown()
    {
        int secondsLeft = 30;

        if (letsPlayLabel)
        {
            letsPlayLabel.gameObject.SetActive(false);
        }

        if (timesExtraPurchased < 3)
        {
            extraBallPurchaseChance = true;
            if (endLabel)
            {
                endLabel.gameObject.SetActive(false);
            }
            if (purchaseNumberLabel)
            {
                purchaseNumberLabel.gameObject.SetActive(true);
            }
            if (purchasePriceLabel)
            {
                purchasePriceLabel.SetActive(true);
            }

            secondsLeft = 60;
        }
        else if (purchaseButtonOnly)
        {
            gameObject.GetComponent<BoxCollider>().enabled = false;
            tweenTarget.SetActive(false);
        }
        else
        {
            extraBallPurchaseChance = false;
            waitingOnBallPurchase = false;

            endLabel.gameObject.SetActive(true);
            endLabel.text = "END\nGAME";
            purchaseNumberLabel.gameObject.SetActive(false);
            purchasePriceLabel.SetActive(false);
        }

        while (secondsLeft > 0)
        {
            if (countdownLabel)
            {
                // D2 pads to two digits, so 5 shows as 05.
                countdownLabel.text = "Ending game in " + secondsLeft.ToString("D2");
            }
            yield return new WaitForSeconds(1.0f);
            // A second is spent only when no purchase is pending and no minigame is running;
            // otherwise the loop keeps waiting without counting down.
            if (waitingOnBallPurchase == false && BingoGameControl.Instance.IsMinigame == false)
            {
                // With every purchase used, more than three cards and all cards daubed, the
                // countdown ends early.
                if (timesExtraPurchased >= 3 && BingoCardManager.Instance.cardList.Length > 3 && BingoCardManager.Instance.AllCardsDaubed())
                {
                    break;
                }
                secondsLeft--;
            }
        }

        // Holds back the end, one frame at a time, while help is open.
        while (helpPaused)
        {
            yield return 0;
        }

        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGameEndAnimationEvent());
    }

    /// <summary>
    /// Resumes play without ending the game: stops the countdown and hides the panel and label.
    /// </summary>
    void ContinueGame()
    {
        continueGame = false;
        StopCoroutine("Countdown");
        gameObject.transform.parent.gameObject.SetActive(false);
        if (countdownLabel)
        {
            countdownLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs one second after the game finishes. Full scale reveals the panel that HandleEvent
    /// shrank. The activity check is there because a coroutine cannot start on an inactive object.
    /// </summary>
    void DelayedCountdown()
    {
        gameObject.transform.parent.localScale = Vector3.one;
        if (gameObject.activeInHierarchy == true)
        {
            StartCoroutine("Countdown");
        }
    }

    void OnDestroy()
    {

    }

    /// <summary>
    /// Each event type is checked separately; the result is always false.
    /// </summary>
    public bool HandleEvent(IBingoEvent evt)
    {
        if (evt.GetType() == typeof(BingoGameFinishedEvent))
        {
            gameObject.transform.parent.gameObject.SetActive(true);
            if (countdownLabel)
            {
                countdownLabel.gameObject.SetActive(true);
            }
            gameObject.transform.parent.localScale = new Vector3(0.001f, 0.001f, 1.0f);
            Invoke("DelayedCountdown", 1.0f);
        }

        if (evt.GetType() == typeof(BingoContinueGameEvent))
        {
            continueGame = true;
        }

        if (evt.GetType() == typeof(BingoKickOutOfCountdownEvent))
        {
            ContinueGame();
        }

        if (evt.GetType() == typeof(BingoGameEndAnimationEvent))
        {
            StopCoroutine("Countdown");
            gameObject.transform.parent.gameObject.SetActive(false);
        }

        if (evt.GetType() == typeof(BingoBoardResetEvent))
        {
            gameObject.transform.parent.gameObject.SetActive(false);
            if (countdownLabel)
            {
                countdownLabel.gameObject.SetActive(false);
            }
            timesExtraPurchased = 0;
            gameObject.GetComponent<BoxCollider>().enabled = true;
            tweenTarget.SetActive(true);
            if (letsPlayLabel)
            {
                letsPlayLabel.gameObject.SetActive(true);
            }
        }

        if (evt.GetType() == typeof(BingoPurchaseExtraBallsResponse))
        {
            // Set whether or not the purchase succeeded, so the countdown resumes once the result
            // dialogue closes; only a success counts toward the limit.
            lookingForOpenDialogues = true;
            if ((evt as BingoPurchaseExtraBallsResponse).Response_Success)
            {
                SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("ExtraBalls"));
                timesExtraPurchased++;
            }
        }

        if (evt.GetType() == typeof(BingoPurchaseRocketResponse) && (evt as BingoPurchaseRocketResponse).Response_Success)
        {
            // A successful rocket counts as a purchase and hides the panel at once; deactivating
            // the panel also stops its running coroutines.
            timesExtraPurchased++;
            lookingForOpenDialogues = true;
            gameObject.transform.parent.gameObject.SetActive(false);
        }

        if (evt.GetType() == typeof(BingoPauseEvent) && (evt as BingoPauseEvent).PauseType == BINGO_PAUSE_STATE.HELP)
        {
            // Flips instead of reading the event's paused flag, so help open and close events must
            // arrive in pairs.
            helpPaused = !helpPaused;
        }

        return false;
    }

    /// <summary>
    /// Detaches from the same eight events if the manager still exists, and returns true either
    /// way.
    /// </summary>
    public bool CleanupListeners()
    {
        if (SceneSingleton<BingoEventManager>.Exists)
        {
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameFinishedEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameEndAnimationEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoBoardResetEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoContinueGameEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoPurchaseExtraBallsResponse");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoPurchaseRocketResponse");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoKickOutOfCountdownEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoPauseEvent");
        }
        return true;
    }
}
