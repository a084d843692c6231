/*
 * Shows the outcome of a poker hand and the prompts around it. ShowWin, ShowLose and ShowPush
 * store their text and amount in fields, then use Invoke to run a delayed method after
 * messageDelay, which fills in and activates the matching popup. After a win, DelayedOutMessage
 * offers the double-it panel. DoubleIt and NoThanks handle the player's answer and broadcast
 * "LaunchDoubleGame" or "NoThanksSelected". The info, min-bet and limit-warning panels open with
 * the MessageExpand animation, and the hide methods play MessageShrink and then deactivate after
 * 0.5 seconds. Because the data travels through shared fields, a second Show call before the delay
 * ends overwrites the first call's values.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;
using Raltero.Common.Logger;
using Raltero.Services.CrashAnalytics;
using Raltero.Services.ScreenManagerService;
using Zenject;
using Messenger = Raltero.Common.Messenger.Messenger;
using MessengerMode = Raltero.Common.Messenger.MessengerMode;

public class DwPokerMessageUI : MonoBehaviour {
    
    public GameObject doubleIt;

    public GameObject youWinPoup;
    public GameObject youLosePopup;
    public GameObject pushPopup;
    
    public GameObject infoMessage;
    public GameObject minBetMessage;
    public GameObject limitWarning;

    public GameObject doubleItBtn;
    public GameObject noThanksBtn;

    public tk2dTextMesh handOutCome;
    public tk2dTextMesh bonusMsg;

    public tk2dTextMesh infoMsg;
    public tk2dTextMesh doubleItMsg;

    public DeucesWild deucesWild;
            
    private int winAmount;
	private int currentAmount;
    private IScreenModel _screenModel;
    /// <summary>
    /// This is the delay in seconds before any outcome popup appears.
    /// </summary>
    private float messageDelay = 0.75f;
    private string handOutcomeMsg;
    private string inviteMsg;
    private int loseAmount;
    private string pushMsg;
    private int pushAmount;
    /// <summary>
    /// A one-shot flag set by the three-argument overloads and cleared by the delayed method that
    /// reads it.
    /// </summary>
    private bool isDoubleGame;
   
    [Inject]
    public void Init(IScreenModel screenModel)
    {
      _screenModel = screenModel;
    }
    
	/// <summary>
	/// Hides every popup and warning at startup. infoMessage is left in whatever state the scene
	/// gives it.
	/// </summary>
	void Start () {
        doubleIt.SetActiveRecursively(false);
        youWinPoup.SetActiveRecursively(false);
        youLosePopup.SetActiveRecursively(false);
        pushPopup.SetActiveRecursively(false);

        minBetMessage.SetActiveRecursively(false);
        limitWarning.SetActiveRecursively(false);
        
        bonusMsg.gameObject.active = false;
	}  
    
    /// <summary>
    /// The values are kept in fields because Invoke cannot pass arguments to DelayWinMessage.
    /// </summary>
    public void ShowWinMessage(string _handOutcomeMsg, string _inviteMsg, int _winAmount)
    {
        handOutcomeMsg = _handOutcomeMsg;
        inviteMsg = _inviteMsg;
        winAmount = _winAmount;
        
        Invoke("DelayWinMessage", messageDelay);
    }
    
    private void DelayWinMessage()
    {        
        youWinPoup.transform.localScale = new Vector3 (0, 0, 1);
        youWinPoup.SetActiveRecursively(true);
        tk2dTextMesh amtMsg = youWinPoup.GetComponentInChildren<tk2dTextMesh>();
        // "#,#" with the invariant culture groups thousands, so 12345 becomes "12,345" and 0
        // becomes an empty string.
        amtMsg.text = winAmount.ToString("#,#", CultureInfo.InvariantCulture);
        amtMsg.Commit();

        handOutCome.text = handOutcomeMsg;
        handOutCome.Commit();
        
        // The double-it invite appears about 0.25 seconds after the win popup.
        StartCoroutine(DelayedOutMessage("win"));                
        
        if (infoMessage.active)
        {
            infoMessage.SetActiveRecursively(false);
        }
    }
    
    /// <summary>
    /// This overload leaves isDoubleGame as it was.
    /// </summary>
    public void ShowLoseMessage(string _handOutcomeMsg, int _loseAmount)
    {
        handOutcomeMsg = _handOutcomeMsg;
        loseAmount = _loseAmount;
        
        Invoke("DelayLoseMessage", messageDelay);
    }    
    
    public void ShowLoseMessage(string _handOutcomeMsg, int _loseAmount, bool _isDoubleGame)
    {
        handOutcomeMsg = _handOutcomeMsg;
        loseAmount = _loseAmount;
        isDoubleGame = _isDoubleGame;
        
        Invoke("DelayLoseMessage", messageDelay);
    }    
    
    private void DelayLoseMessage()
    {
        // In a double game the "Tap the DEAL button" prompt is skipped and the flag is reset for
        // the next call.
        if(isDoubleGame)
        {
            //do not start the coroutine that shows setInfoMessage
            isDoubleGame = false;
        }else{        
        StartCoroutine(DelayedOutMessage("lose"));            
        }
        youLosePopup.transform.localScale = new Vector3 (0, 0, 1);
        youLosePopup.SetActiveRecursively(true);
        tk2dTextMesh amtMsg = youLosePopup.GetComponentInChildren<tk2dTextMesh>();
        amtMsg.text = loseAmount.ToString("#,#", CultureInfo.InvariantCulture);
        amtMsg.Commit();
        
        handOutCome.text = handOutcomeMsg;
        handOutCome.Commit();
    }
        
    /// <summary>
    /// Waits 0.1 seconds, then acts on type. A win waits another 0.15 seconds and opens the invite,
    /// "push" does nothing, and any other value behaves like "lose".
    /// </summary>
    private IEnumerator DelayedOutMessage(string type)
    {
        yield return new WaitForSeconds(0.1f);

        switch (type)
        {
            case "win":
                yield return new WaitForSeconds(0.15f);
                doubleIt.SetActiveRecursively(true);            
                doubleItMsg.text = inviteMsg;
                HideInfoMsg();
			    doubleItMsg.Commit();
                break;
            case "lose":
                SetInfoMessage("Tap the DEAL button to begin a new hand.");
                break;
            case "push":
					//Do Nothing
                break;
            default:
                SetInfoMessage("Tap the DEAL button to begin a new hand.");
                break;
        }
    }
    
    public void ShowPushMessage(string _pushMsg, int _pushAmount)
    {
        pushMsg = _pushMsg;
        pushAmount = _pushAmount;
        
        Invoke("DelayPushMessage", messageDelay);
    }
        
    public void ShowPushMessage(string _pushMsg, int _pushAmount, bool _isDoubleGame)
    {
        isDoubleGame = _isDoubleGame;
        pushMsg = _pushMsg;
        pushAmount = _pushAmount;
        
        Invoke("DelayPushMessage", messageDelay);
    }    
    
    private void DelayPushMessage()
    {
        pushPopup.transform.localScale = new Vector3 (0, 0, 1);
        pushPopup.SetActiveRecursively(true);
        tk2dTextMesh amtMsg = pushPopup.GetComponentInChildren<tk2dTextMesh>();
        amtMsg.text = pushAmount.ToString("#,#", CultureInfo.InvariantCulture);
        amtMsg.Commit();
        
        // In a double game the push popup still shows, but the outcome text is left unchanged and
        // the flag is reset.
        if(isDoubleGame)
        {
            isDoubleGame = false;
            return;
        }
        
        handOutCome.text = pushMsg;
        handOutCome.Commit();
    }
    
    /// <summary>
    /// Unlike ClearMessages, this leaves the double-it panel, the min-bet message and the limit
    /// warning as they are.
    /// </summary>
    public void ClearOutcomeMessages()
    {
        youWinPoup.SetActiveRecursively(false);
        youLosePopup.SetActiveRecursively(false);
        pushPopup.SetActiveRecursively(false);
        bonusMsg.gameObject.active = false;
        
        handOutCome.text = "";
        handOutCome.Commit();
    }
    
    public void ShowBonusTokenMessage()
    {
        bonusMsg.text = "BONUS TOKENS ADDED TO DECK!";
        bonusMsg.Commit();
        bonusMsg.gameObject.active = true;
    }
    
    public void ClearMessages()
    {
        doubleIt.SetActiveRecursively(false);
        youWinPoup.SetActiveRecursively(false);
        youLosePopup.SetActiveRecursively(false);
        pushPopup.SetActiveRecursively(false);
        bonusMsg.gameObject.active = false;
        minBetMessage.SetActiveRecursively(false);
        limitWarning.SetActiveRecursively(false);
        
        handOutCome.text = "";
        handOutCome.Commit();
    } 
    
    public void DoubleIt()
    {
        // Ignored while a modal is open.
        if (_screenModel.ModalState) return;
    
        RalteroLog.BeginUserFlow(CrashAnalyticsFlow.DOUBLE);
        Messenger.Broadcast("LaunchDoubleGame");
        doubleIt.SetActiveRecursively(false);
    }
    
    public void NoThanks()
    {
        if (_screenModel.ModalState) return;
    
        doubleIt.SetActiveRecursively(false);        
        // PlayFlipComplete runs here and again inside SetInfoMessage.
        deucesWild.PlayFlipComplete();
        SetInfoMessage("Tap the DEAL button to begin a new hand.");

        Messenger.Broadcast("NoThanksSelected");
    }    
    
    /// <summary>
    /// Starts the panel at zero width, then expands it. Each call also triggers
    /// deucesWild.PlayFlipComplete.
    /// </summary>
    public void SetInfoMessage(string msg)
    {
        infoMessage.transform.localScale = new Vector3(0, 1, 1);
        infoMessage.SetActiveRecursively(true);
        infoMessage.GetComponent<Animation>().Play("MessageExpand");
        infoMsg.text = msg;
		infoMsg.Commit();

        deucesWild.PlayFlipComplete();
    }    
    
    /// <summary>
    /// Shows the win popup at once, with no delay and no scale reset, unlike DelayWinMessage.
    /// </summary>
    public void SetFinalMessage(string msg, int winAmount)
    {
        SetInfoMessage(msg);
        youWinPoup.SetActiveRecursively(true);
        tk2dTextMesh amtMsg = youWinPoup.GetComponentInChildren<tk2dTextMesh>();
        amtMsg.text = winAmount.ToString("#,#", CultureInfo.InvariantCulture);
        amtMsg.Commit();
    }
    
    public void HideInfoMsg()
    {
        // This only plays the shrink animation and leaves the panel active, unlike the min-bet and
        // limit hiders.
        infoMessage.GetComponent<Animation>().Play("MessageShrink");
    }    
        
    public void ShowMinBetMsg()
    {        
        deucesWild.PlayFlipComplete();
        infoMessage.SetActiveRecursively(false);
        minBetMessage.SetActiveRecursively(true);
        minBetMessage.GetComponent<Animation>().Play("MessageExpand");
    }
    
    public void HideMinBetMsg()
    {
        // Acts only when the message is shown. The 0.5 second wait lets the shrink play before
        // deactivation.
        if(minBetMessage.active)
        {
            minBetMessage.GetComponent<Animation>().Play("MessageShrink");
            StartCoroutine(delayMinBetMsg());
        }
    }
    
    private IEnumerator delayMinBetMsg()
    {
        yield return new WaitForSeconds(0.5f);
        minBetMessage.SetActiveRecursively(false);
    }
    
    public void ShowLimitWarning(bool isMaxBet)
    {
        if(isMaxBet)
        {
            // Needs a child named "MessageText" under limitWarning.
            limitWarning.transform.Find("MessageText").GetComponent<tk2dTextMesh>().text = "You've reached the maximum bet.";
        }else{
            limitWarning.transform.Find("MessageText").GetComponent<tk2dTextMesh>().text = "You can't afford a higher bet.";
        }
        limitWarning.transform.Find("MessageText").GetComponent<tk2dTextMesh>().Commit();
        
        deucesWild.PlayFlipComplete();
        bonusMsg.gameObject.active = false;
        minBetMessage.SetActiveRecursively(false);
        infoMessage.SetActiveRecursively(false);
        limitWarning.SetActiveRecursively(true);
        limitWarning.GetComponent<Animation>().Play("MessageExpand");

    }
    
    public void HideLimitWarningtMsg()
    {
        if(limitWarning.active)
        {            
            limitWarning.GetComponent<Animation>().Play("MessageShrink");
            StartCoroutine(delayHideLimitWarning());
        }
    }
    
    private IEnumerator delayHideLimitWarning()
    {
        yield return new WaitForSeconds(0.5f);
        limitWarning.SetActiveRecursively(false);
    }
        
    public void ShowBonusTokensWon(int amountWon)
    {
        // An amountWon of 1 takes the singular wording. With the "#,#" format, 0 produces an empty
        // number.
        if(amountWon == 1)
        {
            bonusMsg.text = amountWon.ToString("#,#", CultureInfo.InvariantCulture) + " bonus token won!";
        }else{
            bonusMsg.text = amountWon.ToString("#,#", CultureInfo.InvariantCulture) + " bonus tokens won!";            
        }

        bonusMsg.Commit();
        bonusMsg.gameObject.active = true;
    }    
    
    
} // end of class DwPokerMessageUI
