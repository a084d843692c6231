/*
 * Keeps per-card scores for a round and turns them into payouts. Bingo, bonus-bingo and bonus
 * events from BingoEventManager update entries of cardScores. That array is sized SelectedCards +
 * 1 so that cards can be indexed from 1. Prize amounts and the global prize are added by direct
 * calls. The total methods combine those entries with cardValue and the multipliers, and a reset
 * event rebuilds the array and clears the selected option. ToggleGameOption remembers one option
 * button at a time and sets the power-up flags from its type.
 */
using UnityEngine;

public class BingoScoreCalculator : MonoBehaviour, IBingoEventListener
{
    public long currentMoney = 5000;
    public long cardValue = 2000;
    public long potentialBingoWinning;
    public long potentialDoubleBingoWinning;
    public long potentialTripleBingoWinning;
    public long potentialMegaBingoWinning;
    public int megaBingoMultiplier = 50;
    public long bonusValue = 1200;
    /// <summary>
    /// Indexed by bingo count minus one; GetBingoScoreCard needs at least three entries for one to
    /// three bingos.
    /// </summary>
    public int[] bingoMultipliers;

    private BingoGameOptionButton lastOptionButton;

    public bool ExtraPatternsSelected { get; private set; } = false;
    public bool BonusPatternsSelected { get; private set; } = false;
    public bool OptionalBallsSelected { get; private set; } = false;
    public BingoCardScore[] cardScores;

    public int SelectedCards = 3;

    private static BingoScoreCalculator _instance;
    /// <summary>
    /// Falls back to a scene search when Awake has not run or the instance was destroyed; the
    /// search result is not cached.
    /// </summary>
    public static BingoScoreCalculator Instance
    {
        get
        {
            if (_instance == null)
                return (BingoScoreCalculator)FindObjectOfType(typeof(BingoScoreCalculator));
            else
                return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGotBingoEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGotBonusBingoEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGotBonusEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameResetEvent");
        ResetScores();
    }

    void OnDestroy()
    {
        _instance = null;
    }

    /// <summary>
    /// The flags are cleared first, so only the chosen option's flags are set afterwards, and
    /// ComboPack sets all three. Pressing the same button again deselects it. An unknown optionType
    /// still becomes the remembered button, with no flag set. Returns true on every path.
    /// </summary>
    public bool ToggleGameOption(BingoGameOptionButton fromButton)
    {
        //Reset state regardless
        ExtraPatternsSelected = false;
        BonusPatternsSelected = false;
        OptionalBallsSelected = false;

        if (lastOptionButton == fromButton)
        {
            // Reset the active option BUT return true regardless
            // else the button won't be toggled on in BingoGameOptionButton
            lastOptionButton = null;
            return true;
        }

        lastOptionButton = fromButton;
        switch (fromButton.optionType)
        {
            case "ExtraPatterns":
                ExtraPatternsSelected = true;
                break;
            case "BonusPatterns":
                BonusPatternsSelected = true;
                break;
            case "OptionalBalls":
                OptionalBallsSelected = true;
                break;
            case "ComboPack":
                ExtraPatternsSelected = true;
                BonusPatternsSelected = true;
                OptionalBallsSelected = true;
                break;
        }

        return true;
    }

    public void ResetPowerups()
    {
        ExtraPatternsSelected = false;
        BonusPatternsSelected = false;
        OptionalBallsSelected = false;

        if (lastOptionButton != null)
        {
            lastOptionButton.ResetButton();
        }
        lastOptionButton = null;
    }

    private void ProcessBingoForCard(BingoCard card, int bingoType)
    {
        // Adding the difference is the same as assigning bingoType, so the entry holds the latest
        // style reported rather than a running count; e.g. 1 with style 3 becomes 1 + 2 = 3.
        cardScores[card.CardNumber].bingosReceived += (bingoType - cardScores[card.CardNumber].bingosReceived);
    }

    private void ProcessBonusBingoForCard(BingoCard card)
    {
        cardScores[card.CardNumber].bonusBingosReceived++;
    }

    private void ProcessBonusForCard(int cardIndex, BingoCardNumber cardNum)
    {
        cardScores[cardIndex].bonusNumbersReceived++;
    }

    /// <summary>
    /// Rounds cardValue times mult to whole units. With the defaults, 2000 x 0.3 gives 600, which
    /// is added to the card's prize amount and returned.
    /// </summary>
    public int ProcessPrizeForCard(int cardIndex, BingoCardNumber cardNum, float mult = 0.3f)
    {
        cardScores[cardIndex].prizeNumbersReceived++;
        int prizeWinnings = Mathf.RoundToInt(cardValue * mult);
        cardScores[cardIndex].prizeAmountReceived += prizeWinnings;
        return prizeWinnings;
    }

    public void ProcessGlobalPrize(int amount)
    {
        // The global prize is always kept on entry 1, which GetGlobalPrizeTotal reads back.
        cardScores[1].globalAmountRecieved += amount;
    }

    public BingoCardScore GetCardScoreObject(int cardNumber)
    {
        return cardScores[cardNumber];
    }

    public bool HasMegaBingo()
    {
        // Checks every entry, including index 0.
        foreach (BingoCardScore cardScore in cardScores)
        {
            //Mega bingo is more than 3 times... any card with a mega bingo returns true.
            if (cardScore.bingosReceived > 3)
            {
                return true;
            }
        }

        return false;
    }

    public bool HasMegaBingo(int cardNumber)
    {
        return cardScores[cardNumber].bingosReceived > 3;
    }

    public int GetTotalMegaBingos()
    {
        int totalMegaBingos = 0;
        foreach (BingoCardScore score in cardScores)
        {
            if (score.bingosReceived > 3)
            {
                totalMegaBingos++;
            }
        }
        return totalMegaBingos;
    }

    public long GetBingoScoreCard(int cardNum)
    {
        long cardScore = 0;
        int bingoCount = cardScores[cardNum].bingosReceived;

        // Four or more bingos pay the mega multiplier for each bingo above three, plus the
        // three-bingo reward. With cardValue 2000 and multiplier 50, 5 bingos give 2000 x 100 =
        // 200,000 plus 2000 x bingoMultipliers[2]. Fewer bingos pay their own multiplier entry.
        if (megaBingoMultiplier > 0 && bingoCount >= 4)
        {
            cardScore = cardValue * (megaBingoMultiplier * (bingoCount - (4 - 1)));
            cardScore += cardValue * bingoMultipliers[3 - 1]; //Remove the 3 bingo per card cap reward.
        }
        else if (bingoCount > 0)
        {
            cardScore += cardValue * bingoMultipliers[bingoCount - 1];
        }

        // Each bonus bingo adds cardValue times the second multiplier entry, whatever the bingo
        // count.
        cardScore += (cardScores[cardNum].bonusBingosReceived * cardValue * bingoMultipliers[1]);

        return cardScore;
    }

    public int GetTotalBingos()
    {
        int bingoCount = 0;
        for (int i = 1; i <= SelectedCards; i++)
        {
            bingoCount += cardScores[i].bingosReceived;
        }
        return bingoCount;
    }

    /// <summary>
    /// Bingo scores come from cards 1..SelectedCards, prizes from every entry, and the global prize
    /// from entry 1.
    /// </summary>
    public long GetResultsTotal()
    {
        long resultsTotal = 0;
        for (int i = 1; i <= SelectedCards; i++)
        {
            resultsTotal += GetBingoScoreCard(i);
        }

        for (int i = 0; i < cardScores.Length; i++)
        {
            resultsTotal += cardScores[i].prizeAmountReceived;
        }
        resultsTotal += GetGlobalPrizeTotal();
        return resultsTotal;
    }

    public long GetPrizeTotal()
    {
        long resultsTotal = 0;

        for (int i = 0; i < cardScores.Length; i++)
        {
            resultsTotal += cardScores[i].prizeAmountReceived;
        }

        return resultsTotal;
    }

    public long GetGlobalPrizeTotal()
    {
        return cardScores[1].globalAmountRecieved;
    }

    public void ResetScores()
    {
        // Entry 0 is created, but the per-card bingo loops start at 1.
        cardScores = new BingoCardScore[SelectedCards + 1];

        for (int i = 0; i < cardScores.Length; i++)
        {
            cardScores[i] = new BingoCardScore();
        }
    }

    #region IBingoEventListener implementation

    public bool HandleEvent(IBingoEvent evt)
    {
        if (evt.GetType() == typeof(BingoGotBingoEvent))
        {
            BingoGotBingoEvent gevnt = (BingoGotBingoEvent)evt;
            ProcessBingoForCard(gevnt.BingoCard, gevnt.BingoStyle);
        }
        else if (evt.GetType() == typeof(BingoGotBonusBingoEvent))
        {
            BingoGotBonusBingoEvent gevnt = (BingoGotBonusBingoEvent)evt;
            ProcessBonusBingoForCard(gevnt.BingoCard);
        }
        else if (evt.GetType() == typeof(BingoGotBonusEvent))
        {
            BingoGotBonusEvent gevnt = (BingoGotBonusEvent)evt;
            ProcessBonusForCard(gevnt.ParentCard, gevnt.BonusCardNumber);
        }
        else if (evt.GetType() == typeof(BingoGameResetEvent))
        {
            ResetScores();
            ResetPowerups();
        }
        return false;
    }

    public bool CleanupListeners()
    {
        if (SceneSingleton<BingoEventManager>.Exists)
        {
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGotBingoEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGotBonusEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameResetEvent");
        }
        return true;
    }
    #endregion
}
