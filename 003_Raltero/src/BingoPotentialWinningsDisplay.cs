/*
 * Shows the card value, the potential single, double and triple bingo winnings and the wallet
 * balance, each with a coin icon. On BingoBoardResetEvent it refills every label from
 * BingoScoreCalculator and BingoWallet, then moves the coins to fit the new text lengths. On
 * BingoUpdateBalanceEvent it only rewrites the wallet label. Awake must run first to record the
 * coin base positions.
 */
using UnityEngine;

public class BingoPotentialWinningsDisplay : MonoBehaviour, IBingoEventListener 
{
    public UILabel cardValue;
    public UILabel bingoValue;
    public UILabel doubleBingoValue;
    public UILabel tripleBingoValue;
    public UILabel walletValue;
    public Transform[] coinIcons;
    public Vector3[] originalCoinPositions;


    // Use this for initialization
    void Awake () 
    {
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoBoardResetEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoUpdateBalanceEvent");

        // The array is rebuilt here from the coins' current positions, so any values set in the
        // inspector are replaced.
        originalCoinPositions = new Vector3[coinIcons.Length];
        
        for(int i = 0; i < coinIcons.Length; i++)
        {
            originalCoinPositions[i] = coinIcons[i].localPosition;
        }

        ResizeLabels();
	}

    // Make up for the size change of the labels when switching UIRoot
    private void ResizeLabels()
    {
        // Scaling multiplies the current scale, so each call shrinks the labels by another 10
        // percent; it runs once, from Awake.
        float resizeMax = .9f;

        // cardValue is optional here and in UpdateWinnings.
        if(cardValue != null)
        {
            cardValue.transform.localScale *= resizeMax;
        }


        bingoValue.transform.localScale *= resizeMax;

        doubleBingoValue.transform.localScale *= resizeMax;

        tripleBingoValue.transform.localScale *= resizeMax;

    }

    

    private void UpdateWinnings()
    {
        BingoScoreCalculator bsc = BingoScoreCalculator.Instance;
        if(cardValue != null)
        {
            cardValue.text = FormatNumber(bsc.cardValue);
        }
        bingoValue.text = FormatNumber(bsc.potentialBingoWinning);
        doubleBingoValue.text = FormatNumber(bsc.potentialDoubleBingoWinning);
        tripleBingoValue.text = FormatNumber(bsc.potentialTripleBingoWinning);
        // The wallet figure comes from BingoWallet's balance model.
        walletValue.text = FormatNumber(BingoWallet.Instance.GetTokenBalance());
    }

    private string FormatNumber(long numberValue)
    {
        // "n0" groups thousands with no decimal places in the current culture, e.g. 1234567 gives
        // "1,234,567" in an English culture.
        return string.Format("{0:n0}",numberValue);
    }

    private void UpdateCoinPositions()
    {
        // Reset to original coin positions first
        for(int i = 0; i < coinIcons.Length; i++)
        {
            coinIcons[i].localPosition = originalCoinPositions[i];
        }

        Vector3 leftSizeChange1 = .02f*Vector3.left;
        Vector3 leftSizeChange2 = .02f*Vector3.right;
        // Each character beyond 7 shifts a coin 0.02 left, after a fixed 0.02 shift right. For
        // "1,234,567" (9 characters) the net move is 0.02 left; for "500" (3 characters) it is
        // 0.10 right.
        int correctionIndex = 7;


        // There's probably a cleaner way to do this, but this will work for now--
        // need to check whether we're dealing with a group of 4 or 3
        if(coinIcons.Length > 3)
        {

            coinIcons[0].localPosition += leftSizeChange2+ leftSizeChange1*(cardValue.text.Length - correctionIndex);
            coinIcons[1].localPosition += leftSizeChange2 + leftSizeChange1*(bingoValue.text.Length - correctionIndex);
            coinIcons[2].localPosition += leftSizeChange2 + leftSizeChange1*(doubleBingoValue.text.Length - correctionIndex);
            coinIcons[3].localPosition += leftSizeChange2 + leftSizeChange1*(tripleBingoValue.text.Length - correctionIndex);

        }
        else
        {
            coinIcons[0].localPosition += leftSizeChange2 + leftSizeChange1*(bingoValue.text.Length - correctionIndex);
            coinIcons[1].localPosition += leftSizeChange2 + leftSizeChange1*(doubleBingoValue.text.Length - correctionIndex);
            coinIcons[2].localPosition += leftSizeChange2 + leftSizeChange1*(tripleBingoValue.text.Length - correctionIndex);
        }
    }

    void OnDestroy()
    {
    }

    #region EventHandling Functions

    public bool HandleEvent(IBingoEvent evt)
    {
    	if(evt.GetType() == typeof(BingoBoardResetEvent))
        {
            // Text must be set before positions, because UpdateCoinPositions measures the label
            // text lengths.
            UpdateWinnings();
            UpdateCoinPositions();
        }

        if(evt.GetType() == typeof(BingoUpdateBalanceEvent))
        {
            walletValue.text = FormatNumber((evt as BingoUpdateBalanceEvent).NewBalance);
        }

        return false;
    }

    public bool CleanupListeners()
    {
        if(SceneSingleton<BingoEventManager>.Exists)
        { 
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoUpdateBalanceEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoBoardResetEvent");
        }
        return true;
    }

    #endregion
}
