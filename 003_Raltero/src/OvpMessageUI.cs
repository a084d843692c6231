/*
 * Shows the result popups, info banners and double-up prompt for a video poker hand. Each public
 * Show method stores its text and amount in fields and schedules a private Delay method with
 * Invoke after messageDelay (0.5 s), so the popup appears only after that pause and shows whatever
 * the fields hold when it fires. After a win or an ordinary loss, DelayedOutMessage then either
 * offers the double-up prompt or posts the deal hint through SetInfoMessage. isDoubleGame and
 * isPayoutTableActive are flags shared across these calls, and the two Clear methods hide the
 * visible pieces between hands.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Raltero.Services.ScreenManagerService;
using Zenject;
using Raltero.Services.CrashAnalytics;
using Raltero.Common.Logger;
using Raltero.Common.Messenger;

public class OvpMessageUI : MonoBehaviour{

    public GameObject doubleIt;
    public GameObject youWinPoup;
    public GameObject youLosePopup;
    public GameObject pushPopup;
    public GameObject infoMessage;
    public GameObject minBetMessage;
    public GameObject limitWarning;

    public tk2dTextMesh handOutCome;
    public tk2dTextMesh bonusMsg;
    public tk2dTextMesh infoMsg;
    public tk2dTextMesh doubleItMsg;

    /// <summary>
    /// Base text scale for infoMsg; SetInfoMessage subtracts a length-based amount from it for long
    /// messages.
    /// </summary>
    public float infoMsgScale;
    public float doubleItScale;
    /// <summary>
    /// Divisor in SetInfoMessage's shrink formula, used with integer division, so it must be
    /// non-zero for messages over 45 characters.
    /// </summary>
    public int scaleAmount;

    public OutlawVideoPoker outlawVideoPoker;

    private float messageDelay = 0.5f;

    private int winAmount;
    private int currentAmount;
    /// <summary>
    /// Set by DisableMessageButtons and cleared by EnableMessageButtons; DelayedOutMessage reads it
    /// so a newly shown double-up prompt stays inert while the payout table is up.
    /// </summary>
    bool isPayoutTableActive;
    private IScreenModel _screenModel;
    private string handOutcomeMsg;
    private string inviteMsg;
    private int loseAmount;
    private string pushMsg;
    private int pushAmount;
    /// <summary>
    /// One-shot flag: DelayLoseMessage and DelayPushMessage read it once and set it back to false.
    /// </summary>
    private bool isDoubleGame;

    [Inject]
    public void Init(IScreenModel screenModel)
    {
        _screenModel = screenModel;
    }

    // Use this for initialization
    void Start () {
        doubleIt.SetActive(false);
        youWinPoup.SetActive(false);
        youLosePopup.SetActive(false);
        pushPopup.SetActive(false);
        minBetMessage.SetActive(false);
        limitWarning.SetActive(false);
        bonusMsg.gameObject.SetActive(false);
    }
	
    /// <summary>
    /// The fields are overwritten on each call, so two calls within 0.5 s both show the latest
    /// values.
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
        youWinPoup.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
        youWinPoup.SetActive(true);
        tk2dTextMesh amountText = youWinPoup.GetComponentInChildren<tk2dTextMesh>();
        // "#,#" groups thousands with commas regardless of device culture, so 12500 becomes
        // "12,500"; a zero amount renders as an empty string.
        amountText.text = winAmount.ToString("#,#", CultureInfo.InvariantCulture);
        amountText.Commit();
        handOutCome.text = handOutcomeMsg;
        handOutCome.Commit();
        // The double-up prompt follows 0.25 s later (0.1 s plus 0.15 s).
        StartCoroutine(DelayedOutMessage("win"));
        if (infoMessage.activeSelf) infoMessage.SetActive(false);
    }

    /// <summary>
    /// This overload leaves isDoubleGame as it is, so a true value from an earlier call still
    /// applies.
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
        // In a double game the flag is consumed and no follow-up runs, so no deal hint appears;
        // otherwise the deal hint is posted 0.1 s later.
        if (isDoubleGame) isDoubleGame = false;
        else StartCoroutine(DelayedOutMessage("lose"));
        youLosePopup.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
        youLosePopup.SetActive(true);
        tk2dTextMesh amountText = youLosePopup.GetComponentInChildren<tk2dTextMesh>();
        amountText.text = loseAmount.ToString("#,#", CultureInfo.InvariantCulture);
        amountText.Commit();
        handOutCome.text = handOutcomeMsg;
        handOutCome.Commit();
    }

    /// <summary>
    /// Waits 0.1 s, then for "win" waits 0.15 s more and shows doubleIt with inviteMsg; "push" does
    /// nothing, and every other type posts the deal hint.
    /// </summary>
    private IEnumerator DelayedOutMessage(string type)
    {
        yield return new WaitForSeconds(0.1f);

        switch (type)
        {
            case "win":
                yield return new WaitForSeconds(0.15f);
                doubleIt.SetActive(true);
                doubleItMsg.text = inviteMsg;
                doubleItMsg.Commit();
                // GetComponentsInChildren skips inactive objects by default, so the buttons under
                // doubleIt can only be reached now that it is active; this disables them if the
                // payout table opened before the prompt appeared.
                if (isPayoutTableActive)
                {
                    DisableMessageButtons();
                }
                break;
            case "lose":
                SetInfoMessage("Tap the DEAL button to begin a new hand.");
                break;
            case "push":
                break;
            default:
                SetInfoMessage("Tap the DEAL button to begin a new hand.");
                break;
        }
    }

    public void ShowPushMessage(string _pushMsg, int _pushAmount){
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

    /// <summary>
    /// Unlike the win and lose paths, no follow-up message is started here.
    /// </summary>
    private void DelayPushMessage()
    {
        pushPopup.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
        pushPopup.SetActive(true);
        tk2dTextMesh amountText = pushPopup.GetComponentInChildren<tk2dTextMesh>();
        amountText.text = pushAmount.ToString("#,#", CultureInfo.InvariantCulture);
        amountText.Commit();
        // In a double game the outcome text is left unchanged and only the amount popup updates.
        if (isDoubleGame) isDoubleGame = false;
        else
        {
            handOutCome.text = pushMsg;
            handOutCome.Commit();
        }
    }

    /// <summary>
    /// Hides the result popups and bonus text but leaves doubleIt, minBetMessage and limitWarning
    /// as they are; ClearMessages hides those too.
    /// </summary>
    public void ClearOutcomeMessages()
    {
        youWinPoup.SetActive(false);
        youLosePopup.SetActive(false);
        pushPopup.SetActive(false);
        bonusMsg.gameObject.SetActive(false);
        handOutCome.text = "";
        handOutCome.Commit();
    }

    public void ShowBonusTokenMessage()
    {
        bonusMsg.text = "BONUS TOKENS ADDED!";
        bonusMsg.Commit();
        bonusMsg.gameObject.SetActive(true);
    }

    public void ClearMessages()
    {
        doubleIt.SetActive(false);
        youWinPoup.SetActive(false);
        youLosePopup.SetActive(false);
        pushPopup.SetActive(false);
        bonusMsg.gameObject.SetActive(false);
        minBetMessage.SetActive(false);
        limitWarning.SetActive(false);
        handOutCome.text = "";
        handOutCome.Commit();
    }

    /// <summary>
    /// Ignored while a modal is open; otherwise it starts the double-up flow for crash analytics
    /// and broadcasts LaunchDoubleGame before hiding the prompt.
    /// </summary>
    public void DoubleIt()
    {
        if (_screenModel.ModalState) return;
        RalteroLog.BeginUserFlow(CrashAnalyticsFlow.DOUBLE);
        Messenger.Broadcast("LaunchDoubleGame");
        doubleIt.SetActive(false);
    }

    /// <summary>
    /// Declining the double-up hides the prompt, posts the deal hint and broadcasts
    /// NoThanksSelected; PlayFlipComplete runs here and again inside SetInfoMessage.
    /// </summary>
    public void NoThanks()
    {
        if (_screenModel.ModalState) return;
        doubleIt.SetActive(false);
        outlawVideoPoker.PlayFlipComplete();
        SetInfoMessage("Tap the DEAL button to begin a new hand.");
        Messenger.Broadcast("NoThanksSelected");
    }

    public void SetInfoMessage(string msg){
        
        // The x scale is reset to 0 before MessageExpand plays, so the banner opens from a
        // collapsed state each time.
        infoMessage.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
        infoMessage.SetActive(true);
        infoMessage.GetComponent<Animation>().Play("MessageExpand");
        infoMsg.text = msg;
        // Messages over 45 characters shrink by length / scaleAmount with integer division: with
        // scaleAmount 20, a 60-character message gets infoMsgScale − 3 and a 50-character one gets
        // infoMsgScale − 2.
        if (infoMsg.text.Length > 45)
        {
            float shrinkAmt = infoMsgScale - (infoMsg.text.Length / scaleAmount);
            infoMsg.scale = new Vector3(shrinkAmt, shrinkAmt, 1.0f);
        }
        else infoMsg.scale = new Vector3(infoMsgScale, infoMsgScale, 1.0f);
        infoMsg.Commit();
        outlawVideoPoker.PlayFlipComplete();
    }

    /// <summary>
    /// Shows the banner and the win amount at once, without the delay, zero-scale reset or
    /// double-up prompt that ShowWinMessage uses.
    /// </summary>
    public void SetFinalMessage(string msg, int winAmount)
    {
        SetInfoMessage(msg);
        youWinPoup.SetActive(true);
        tk2dTextMesh amountText = youWinPoup.GetComponentInChildren<tk2dTextMesh>();
        amountText.text = winAmount.ToString("#,#", CultureInfo.InvariantCulture);
        amountText.Commit();
    }

    public void HideInfoMsg(){
        infoMessage.GetComponent<Animation>().Play("MessageShrink");
    }

    public void ShowMinBetMsg() {
        outlawVideoPoker.PlayFlipComplete();
        // Swaps the info banner for the minimum-bet banner; limitWarning is not touched.
        infoMessage.SetActive(false);
        minBetMessage.SetActive(true);
        minBetMessage.GetComponent<Animation>().Play("MessageExpand");
    }

    public void HideMinBetMsg(){
        // Only animates while visible; the banner is not deactivated here.
        if (minBetMessage.activeSelf) minBetMessage.GetComponent<Animation>().Play("MessageShrink");
    }

    public void ShowLimitWarning()
    {
        outlawVideoPoker.PlayFlipComplete();
        // The bonus text and the min-bet and info banners are hidden first, so the limit warning
        // is the only banner showing.
        bonusMsg.gameObject.SetActive(false);
        minBetMessage.SetActive(false);
        infoMessage.SetActive(false);
        limitWarning.SetActive(true);
        limitWarning.GetComponent<Animation>().Play("MessageExpand");
    }

    public void HideLimitWarningtMsg()
    {
        if (limitWarning.activeSelf) limitWarning.GetComponent<Animation>().Play("MessageShrink");
    }

    public void ShowBonusTokensWon(int amountWon)
    {
        // Singular wording is used only for exactly one token; an amount of 0 formats to an empty
        // number.
        if (amountWon == 1){
            bonusMsg.text = amountWon.ToString("#,#", CultureInfo.InvariantCulture) + " bonus token won!";
        }
        else
            bonusMsg.text = amountWon.ToString("#,#", CultureInfo.InvariantCulture) + " bonus tokens won!";

        bonusMsg.Commit();
        bonusMsg.gameObject.SetActive(true);
    }

    /// <summary>
    /// Disables the tk2dButton components on active children only, so buttons under inactive
    /// objects keep their state; this is why DelayedOutMessage checks isPayoutTableActive again
    /// later.
    /// </summary>
    public void DisableMessageButtons()
    {
        isPayoutTableActive = true;
        tk2dButton[] buttons = GetComponentsInChildren<tk2dButton>();
        foreach (tk2dButton b in buttons)
        {
            b.enabled = false;
        }
    }

    /// <summary>
    /// Re-enables the buttons on active children and clears the flag, so later double-up prompts
    /// stay usable.
    /// </summary>
    public void EnableMessageButtons()
    {
        isPayoutTableActive = false;
        tk2dButton[] buttons = GetComponentsInChildren<tk2dButton>();
        foreach (tk2dButton b in buttons)
        {
            b.enabled = true;
        }
    }
}
