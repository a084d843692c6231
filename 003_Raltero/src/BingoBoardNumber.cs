/*
 * Marks one number on the called-numbers board. Each cell listens on the scene event manager for
 * ball picks and board resets. A non-preview pick of its own number switches it to PLAYED: the
 * "Recent" stamp shows and the label turns `activeLabelColor`. On the next pick of another ball, a
 * plain number swaps "Recent" for "Standard". A special number shows the stamp named after its
 * special type instead. Stamps are child objects, paired with names through `stampTypes` and
 * `stampColors`, and at most one of them is active at a time.
 */
using UnityEngine;
using System.Collections.Generic;

public class BingoBoardNumber : MonoBehaviour, IBingoEventListener {

    private int number;
    private bool isSpecial;
    private string specialType;
    private bool justPlayed;

    public UILabel label;
    /// <summary>
    /// Parallel to `stampColors`: entry i is the name of the stamp object at the same index.
    /// </summary>
    public string[] stampTypes;
    public GameObject[] stampColors;
    /// <summary>
    /// Also used as the `out` target of the lookup in ChangeStampColor, so it always holds the last
    /// stamp looked up, or null.
    /// </summary>
    private GameObject stampObj;
    /// <summary>
    /// Label colour for PLAYED; `origLabelColor`, read in Awake, restores UNPLAYED.
    /// </summary>
    public Color32 activeLabelColor;
    private Color32 origLabelColor;
	
    private BINGO_BALL_SCORE_STATE scoreState;

    private Dictionary<string, GameObject> _stamps;

    public int Number {
        get { return number; }
        set { 
            number = value;
            label.text = number.ToString();
        }
    }

    public bool IsSpecial {
        get { return isSpecial; }
    }
    public string SpecialType {
        get { return specialType; }
    }

    public BINGO_BALL_SCORE_STATE ScoreState {
        get { return scoreState; }
        private set { scoreState = value; }
    }

    void Awake () {
        // Must run before DoReset, which already changes stamps through `_stamps`.
        _stamps = ListExtensions.CreateDictionary(stampTypes, stampColors);
        origLabelColor = label.color;
        AddListeners();
        DoReset();
    }

    private void AddListeners () {
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoBallPickEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoBoardResetEvent");
    }

    private void InitNumber () {

        ChangeState(BINGO_BALL_SCORE_STATE.UNPLAYED);
    }

    public void ChangeState (BINGO_BALL_SCORE_STATE newScoreState)
    {
        scoreState = newScoreState;
        // The order matters: the plain PLAYED visuals are applied first so that a special stamp
        // can then replace "Recent".
        UpdateVisualState(newScoreState);
        UpdateSpecialVisualState();
    }

    private void UpdateVisualState (BINGO_BALL_SCORE_STATE newScoreState)
    {
        switch(newScoreState)
		{
        case BINGO_BALL_SCORE_STATE.UNPLAYED:
            // An empty name hides every stamp: the failed lookup sets `stampObj` to null and the
            // early return is skipped for "".
            ChangeStampColor("");
            label.color = origLabelColor;
			break;
        case BINGO_BALL_SCORE_STATE.PLAYED:
            ChangeStampColor("Recent", true);
            label.color = activeLabelColor;
            break;
		}
    }

    private void UpdateSpecialVisualState ()
    {
        // `isSpecial` survives a reset, but after reset the state is UNPLAYED, so this shows
        // nothing until the cell is played again.
        if(IsSpecial && scoreState == BINGO_BALL_SCORE_STATE.PLAYED) {
            ChangeStampColor(specialType);
        }
    }

    private void ChangeStampColor(string name, bool first=false) {
        // Unknown non-empty names leave the current stamps untouched.
        if(!_stamps.TryGetValue(name, out stampObj) && name != "") {
            return;
        }
        for(int i = 0; i < stampColors.Length; i++) {
            stampColors[i].SetActive(false);
        }
        if(stampObj != null) {
            stampObj.SetActive(true);
        }
        // Only the PLAYED path passes `first`, so subclasses can react once when the "Recent"
        // stamp first appears.
        if(first) {
            FirstStamped(stampObj);
        }
    }
    /// <summary>
    /// Hook for subclasses; the base does nothing.
    /// </summary>
    protected virtual void FirstStamped(GameObject stamp) {

    }

    private void DoReset () {
        justPlayed = false;
        InitNumber();
    }

    void OnDestroy() {
        _stamps.Clear();
        Destroy(stampObj);
        stampColors = null;
    }

    #region IBingoEventListener implementation
    public bool HandleEvent(IBingoEvent evt) {
        if (evt.GetType () == typeof (BingoBallPickEvent)) {
            BingoBallPickEvent casted = (BingoBallPickEvent)evt;
            // Preview picks of this number fall through to the else branch below rather than
            // marking the cell.
            if (casted.BallPicked.Number == number && !casted.Preview) {
                isSpecial = casted.BallPicked.IsSpecial;
                specialType = casted.BallPicked.SpecialType;
                ChangeState(BINGO_BALL_SCORE_STATE.PLAYED);
                justPlayed = true;
            }
            else if (justPlayed && !IsSpecial) {
                ChangeStampColor("Standard");
                justPlayed = false;
            }
        }

        if (evt.GetType() == typeof(BingoBoardResetEvent)) {
            DoReset();
        }

        // Always false, for every event handled.
        return false;
    }

    public bool CleanupListeners()
    {
        if (SceneSingleton<BingoEventManager>.Exists)
        {
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoBallPickEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoBoardResetEvent");
        }
        return true;
	}
    #endregion


}
