/*
 * Shows how many balls the selection basket still holds. The label is refreshed from
 * `ballBasket.RemainingBalls` on reset, when extra balls are bought and the game continues, and on
 * each non-bonus ball queue. It also refreshes on each pick, but only after a continue. The tablet
 * layout waits one second before showing the new count after a queue event.
 */
using UnityEngine;

public class BingoRemainingBallsDisplay : MonoBehaviour, IBingoEventListener{
	
    public BingoSelectionBasket ballBasket;
    public UILabel numberLabel;
    /// <summary>
    /// Set by BingoContinueGameEvent and cleared by reset; while set, pick events also refresh the
    /// count.
    /// </summary>
    private bool extraBallBehavior;
    
	// Use this for initialization
	void Awake () {
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoBallQueueEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoBallPickEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoBoardResetEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoContinueGameEvent");

        UpdateBallsRemaining();
	}

    void UpdateBallsRemaining ()
    {
        numberLabel.text = ballBasket.RemainingBalls.ToString();
    }

    private void OnDestroy()
    {
    }
    #region IBingoEventListener implementation
    public bool HandleEvent(IBingoEvent evt)
    {
        if (evt.GetType() == typeof (BingoBallQueueEvent)) {
            // Bonus-ball queue events are skipped, so the label does not show the basket's bonus
            // countdown.
            if(!((BingoBallQueueEvent)evt).BonusCall) {
                if(BingoGameControl.Instance.tabletLayout) {
                    // `Invoke` takes the method name as a string, so renaming UpdateBallsRemaining
                    // breaks this delay.
                    Invoke("UpdateBallsRemaining", 1.0f);
                }
                else {
                    UpdateBallsRemaining();
                }
            }
        }
        if(evt.GetType() == typeof(BingoBoardResetEvent)) {
            extraBallBehavior = false;
            UpdateBallsRemaining();
        }
        if(evt.GetType() == typeof(BingoContinueGameEvent)) {
            extraBallBehavior = true;
            UpdateBallsRemaining();
        }
        if(evt.GetType() == typeof(BingoBallPickEvent) && extraBallBehavior) {
            UpdateBallsRemaining();
        }
        return false;

    }

    public bool CleanupListeners()
    {
        if (SceneSingleton<BingoEventManager>.Exists)
        {
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoBallQueueEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoBoardResetEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoContinueGameEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoBallPickEvent");
        }
        return true;
	}
    #endregion
}
