/*
 * Lights up a card button when a drawn ball matches any number on its parent card, and lets the
 * player cash that in by pressing it. A matching BingoBallPickEvent moves it from UNPLAYED to
 * PLAYED, which shows the anticipation effect. Releasing while PLAYED returns it to UNPLAYED,
 * daubs every called number on the card and plays a good sound; any other release plays a bad one.
 * Expiry and game-end events drop it to UNPLAYED once no card number is still PLAYED, and a board
 * reset always does.
 */
using UnityEngine;

public class BingoCardButton : UIButton, IBingoEventListener 
{
	public GameObject anticipationEffect;
	public BingoCard cardParent;

    [SerializeField]
	private BINGO_BALL_SCORE_STATE scoreState;
    /// <summary>
    /// Read-only outside the class; changes go through ChangeState so the effect stays in step with
    /// the state.
    /// </summary>
    public BINGO_BALL_SCORE_STATE ScoreState
    {
        get { return scoreState; }
        private set { scoreState = value; }
    }

	// Use this for initialization
	void Awake () 
	{
		ListenerSetup(SceneSingleton<BingoEventManager>.Instance);
    }

    /// <summary>
    /// Registers for four event types, then resets to UNPLAYED so the effect starts hidden.
    /// </summary>
    public void ListenerSetup(BingoEventManager instance)
    {
		instance.AddListener(this, typeof (BingoBallPickEvent).Name);
		instance.AddListener(this, typeof (BingoBoardResetEvent).Name);
        instance.AddListener(this, typeof (BingoNumberExpiredEvent).Name);
        instance.AddListener(this, typeof(BingoGameEndAnimationEvent).Name);
        DoReset();
    }

    // Disable hover
    public override void OnHover(bool isOver)
    {
    }

    // Player cannot press the space if it hasnt been daubed
	public override void OnPress (bool isPressed)
	{
        // Acts only on release; the press-down half does nothing.
        if( !isPressed )
        {
            if (scoreState == BINGO_BALL_SCORE_STATE.PLAYED)
            {
                ChangeState(BINGO_BALL_SCORE_STATE.UNPLAYED);
                cardParent.DaubAllCalledNumbers();
                SceneSingleton<BingoEventManager>.Instance.QueueEvent(new BingoPlayAudioEvent("DabGood"));
            }
		    else
		    {
				SceneSingleton<BingoEventManager>.Instance.QueueEvent(new BingoPlayAudioEvent("DabBad"));
			}
        }
	}

    /// <summary>
    /// A state other than UNPLAYED or PLAYED is stored but leaves the anticipation effect as it
    /// was.
    /// </summary>
    public void ChangeState(BINGO_BALL_SCORE_STATE newScoreState)
	{
	    scoreState = newScoreState;
		switch (scoreState)
		{
			case BINGO_BALL_SCORE_STATE.UNPLAYED:
                anticipationEffect.SetActive(false);
				break;
			case BINGO_BALL_SCORE_STATE.PLAYED:
                anticipationEffect.SetActive(true);
				break;
		}
	}

    private void ExpiredNumberCheck()
    {
        if( scoreState == BINGO_BALL_SCORE_STATE.PLAYED )
        {
            bool isStillScored = false;
            // Stops at the first card number still in PLAYED and keeps the effect on.
            foreach (BingoCardNumber num in cardParent.CardNumbers)
            {
                // If other card numbers are scored, do not remove the anticipation effect
                if (num.ScoreState == BINGO_BALL_SCORE_STATE.PLAYED)
                {
                    isStillScored = true;
                    break;
                }
            }

            if( !isStillScored )
            {
                ChangeState(BINGO_BALL_SCORE_STATE.UNPLAYED);
            }
        }
    }

	private void DoReset()
	{
        ChangeState(BINGO_BALL_SCORE_STATE.UNPLAYED);
	}

	void OnDestroy()
	{
        if (SceneSingleton<BingoEventManager>.Exists)
        {
            CleanupListeners(SceneSingleton<BingoEventManager>.Instance);
        }
	}
	
	public bool HandleEvent (IBingoEvent evt)
	{
		if (evt.GetType() == typeof (BingoBallPickEvent)) 
		{
			// Only an UNPLAYED button reacts, so another match while PLAYED changes nothing.
			if (scoreState == BINGO_BALL_SCORE_STATE.UNPLAYED)
			{
				int pickedNum = ((BingoBallPickEvent)evt).BallPicked.Number;
			    foreach (BingoCardNumber num in cardParent.CardNumbers)
			    {
			        if (pickedNum == num.Number)
			        {
                        ChangeState(BINGO_BALL_SCORE_STATE.PLAYED);
			            break;
			        }
			    }
            }
		}

		else if (evt.GetType() == typeof (BingoBoardResetEvent)) 
		{
			DoReset();
		}	

        else if (evt.GetType() == typeof(BingoNumberExpiredEvent))
        {
            ExpiredNumberCheck();
        }
        else if (evt.GetType() == typeof(BingoGameEndAnimationEvent))
        {
            ExpiredNumberCheck();
        }
		return false;
	}

	public bool CleanupListeners (){
		return true;
	}

    /// <summary>
    /// Detaches the four types added in ListenerSetup; OnDestroy calls it only while the manager
    /// exists.
    /// </summary>
    public bool CleanupListeners(BingoEventManager instance)
    {
        if (instance != null)
        {
            instance.DetachListener(this, typeof(BingoBallPickEvent).Name);
            instance.DetachListener(this, typeof(BingoBoardResetEvent).Name);
            instance.DetachListener(this, typeof(BingoNumberExpiredEvent).Name);
            instance.DetachListener(this, typeof(BingoGameEndAnimationEvent).Name);
        }
        return true;
    }
}
