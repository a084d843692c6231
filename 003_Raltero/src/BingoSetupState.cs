/*
 * Drives the bingo setup screen. It keeps the chosen per-card bet as an index into betValues,
 * writes that bet and the selected card count into the shared BingoScoreCalculator, and refreshes
 * the wager, payout and wallet labels from it. Zenject injects the balance model so that wallet
 * changes refresh the wallet label. The event manager delivers card value and card count changes
 * to HandleEvent, which dispatches on exact event type. Awake caches the calculator, which Start
 * and every handler then use, and the starting bet is derived from the token balance on Start and,
 * once, on the next setup event when adjustStartingBetAtSetup is set.
 */
using Raltero.Services.NetworkServices;
using TMPro;
using UnityEngine;
using Zenject;

public class BingoSetupState : BingoScreenState
{
    /// <summary>
    /// Decides in ActivateScreen whether this instance shows: Universal always does, Phone only
    /// when the game is not in tablet layout, and Tablet only when it is.
    /// </summary>
    public ScreenLayout screenLayout;
    const bool ENABLE_EXTRA_PATTERNS = true;

    public enum ScreenLayout
    {
        Universal,
        Tablet,
        Phone,
    }

    public GameObject[] availableCards;
    public bool adjustStartingBetAtSetup;

    public UIButton[] boostButtons;
    public UILabel[] calneVelValueLabels;
    public UILabel totalValueLabel;
    public UILabel CardValueLabel;
    public UILabel BingoValue;
    public UILabel DoubleBingoValue;
    public UILabel TripleBingoValue;
    public UILabel MegaBingoValue;
    public UILabel BonusBingoValue;
    public UILabel ResultBingoValue;
    public UILabel ResultDoubleBingoValue;
    public UILabel ResultTripleBingoValue;
    public UILabel ResultMegaBingoValue;
    public UILabel ResultBonusBingoValue;
    public UILabel walletLabel;
    public BingoGameOptionButton comboPackButton;
    /// <summary>
    /// Must stay in ascending order, because AdjustStartingBet stops at the first value above its
    /// target.
    /// </summary>
    public int[] betValues = { 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000, 100000 };
    /// <summary>
    /// SetupBetValues copies a prefix of this list into betValues, so maxBetIndex must not exceed
    /// its 16 entries.
    /// </summary>
    public int[] betValuesB = { 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000, 500000, 1000000, 2000000, 5000000, 10000000 };
    public bool ABTestBetValues;
    /// <summary>
    /// Starts at 4, which selects 2000 in the default betValues until AdjustStartingBet replaces
    /// it.
    /// </summary>
    private int betIndex = 4;
    /// <summary>
    /// Divisor for the starting bet; zero would make AdjustStartingBet throw DivideByZeroException.
    /// </summary>
    public int targetBetModifier = 20;
    private BingoScoreCalculator scoreCalc;
    private IBalanceModel _balanceModel;
    /// <summary>
    /// Null until UpdateTotals first reads the first payout label's x scale; later shrinking is
    /// applied relative to this cached value, so it never compounds.
    /// </summary>
    private float? calneVelBaseScale;

    public int BetIndex
    {
        get { return betIndex; }
        set { betIndex = value; }
    }

    /// <summary>
    /// Called by Zenject; the subscription made here is removed in OnDestroy.
    /// </summary>
    [Inject]
    public void Init(IBalanceModel balanceModel)
    {
        _balanceModel                                        =  balanceModel;
        _balanceModel.BalanceUpdated += HandleRalteroApplicationInstanceTokenBalanceChanged;
    }

    public override void OnDestroy()
    {
        _balanceModel.BalanceUpdated -= HandleRalteroApplicationInstanceTokenBalanceChanged;
    }

    public override void Awake()
    {
        scoreCalc = BingoScoreCalculator.Instance;
    }

    public override void Start()
    {
        base.Start();
        // Registering by event name is what routes these events to HandleEvent; CleanupListeners
        // detaches the same two names.
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoSetupCardValueChange");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoSetupCardNumberChange");

        AdjustStartingBet();
    }

    void SetupBetValues(int maxBetIndex)
    {
        betValues = new int[maxBetIndex];
        for (int i = 0; i < maxBetIndex; i++)
            betValues[i] = betValuesB[i];
    }

    /// <summary>
    /// Ignores both balance arguments and the balance type, and rereads the token balance from
    /// BingoWallet instead.
    /// </summary>
    private void HandleRalteroApplicationInstanceTokenBalanceChanged(long oldBalanace, long newBalance, BalanceType balanceType = BalanceType.token)
    {
        walletLabel.text = FormatNumber(BingoWallet.Instance.GetTokenBalance());
    }

    /// <summary>
    ///     The player's starting bet should be a slice of them account balance. The
    ///     targetBetModifier is our divisor and each player should be allowed to make approximately 20 ( 20 by default) wagers
    ///     at their starting bet based on current balance.
    /// 
    ///     e.g.
    ///     If you have 1,000,000:
    ///             1,000,000 / 20 = 50,000 is our bet target; the highest bet value not above it is the starting bet.
    /// </summary>
    public void AdjustStartingBet()
    {
        // Example: a balance of 30,000 gives a target of 1500; 100, 200, 500 and 1000 fit and 2000
        // breaks the loop, so the bet is 1000 at index 3.
        long playerBalance   = BingoWallet.Instance.GetTokenBalance();
        long targetBetModifier = this.targetBetModifier;
        long betTarget = playerBalance / targetBetModifier;
        // Starts at the lowest bet, so a balance whose target is below betValues[0] still gets
        // index 0 and that bet.
        long currentBet = betValues[0];
        int  newBetIndex = 0;

        for (int i = 0; i < betValues.Length; i++)
        {
            if (betValues[i] > betTarget)
            {
                break;
            }

            currentBet  = betValues[i];
            newBetIndex = i;
        }

        scoreCalc.cardValue = currentBet;
        betIndex            = newBetIndex;
        UpdateTotals();
    }

    public override void ActivateScreen()
    {
        if (screenLayout != ScreenLayout.Universal)
        {
            if ((screenLayout == ScreenLayout.Phone && BingoGameControl.Instance.tabletLayout) ||
                (screenLayout == ScreenLayout.Tablet && !BingoGameControl.Instance.tabletLayout))
                return;
        }

        gameObject.SetActive(true);
        // Re-applies the current card count, which also resets the calculator's scores and
        // refreshes the totals.
        ProcessCardSelection(scoreCalc.SelectedCards);
        ProcessBoostsAvailable();
    }

    void ProcessBoostsAvailable()
    {
        // Finds the child panel by its hierarchy path; if the panel is renamed or moved, the
        // result is null.
        Transform panelPowerup = transform.Find("Panel/Center Anchor/Powerup Panel");

        if (panelPowerup != null)
        {

        }
    }

    void ProcessCardSelection(int newSelection)
    {
        scoreCalc.SelectedCards = newSelection;
        scoreCalc.ResetScores();
        UpdateTotals();
    }

    void ProcessCardValueChange(BingoSetupCardValueChange valueChangeEvent)
    {
        long newCardValue;
        int newBetIndex = 0;

        if (valueChangeEvent.ValueChange > 0) // Increase bet value
        {
            // Raising at the last index keeps the last value; with ten values, index 9 stays 9.
            if (betIndex < betValues.Length - 1)
                newBetIndex = (betIndex + 1);
            else
                newBetIndex = (betValues.Length - 1);

            newCardValue = betValues[newBetIndex];
        }
        else // Decrease bet value
        {
            // Any non-positive change lowers the bet; at index 0, newBetIndex keeps its initial 0,
            // so the lowest bet stays selected.
            if (betIndex > 0)
                newBetIndex = (betIndex - 1);

            newCardValue = betValues[newBetIndex];
        }

        betIndex = newBetIndex;

        scoreCalc.cardValue = newCardValue;
        UpdateTotals();

        // Combo pack validity is rechecked only when extra patterns, bonus patterns and optional
        // balls are all selected.
        if (comboPackButton != null && BingoScoreCalculator.Instance.ExtraPatternsSelected && BingoScoreCalculator.Instance.BonusPatternsSelected && BingoScoreCalculator.Instance.OptionalBallsSelected)
        {
            comboPackButton.IsComboPackValid();
        }
    }

    void UpdateTotals()
    {
        CardValueLabel.text                             = FormatNumber(scoreCalc.cardValue);
        if (totalValueLabel != null) totalValueLabel.text = FormatNumber(scoreCalc.cardValue * scoreCalc.SelectedCards);

        // The wager is card value times selected cards; for example, 1000 × 4 = 4000.
        BingoWallet.Instance.SetCurrentWager(scoreCalc.cardValue * scoreCalc.SelectedCards);
        scoreCalc.potentialBingoWinning       = scoreCalc.cardValue * scoreCalc.bingoMultipliers[0];
        scoreCalc.potentialDoubleBingoWinning = scoreCalc.cardValue * scoreCalc.bingoMultipliers[1];
        scoreCalc.potentialTripleBingoWinning = scoreCalc.cardValue * scoreCalc.bingoMultipliers[2];
        scoreCalc.potentialMegaBingoWinning   = scoreCalc.cardValue * scoreCalc.megaBingoMultiplier;

        if (calneVelValueLabels != null)
        {
            for (int i = 0; i < calneVelValueLabels.Length; i++)
            {
                // Assumes calneVelValueLabels has no more entries than bingoMultipliers.
                long payout = scoreCalc.cardValue * scoreCalc.bingoMultipliers[i];
                // Scale is read from the first label once, before any shrinking, so every label
                // shrinks from the same base.
                if (!calneVelBaseScale.HasValue) calneVelBaseScale = calneVelValueLabels[0].transform.localScale.x;
                float prefabScale = calneVelBaseScale.Value;
                int stringLength = payout.ToString().Length;

                // Seven digits keep full size and each further digit takes off a ninth, so an
                // 8-digit payout such as 12,345,678 is drawn at 8/9 of the base scale.
                if (stringLength >= 7)
                {
                    float reduceMeType = 1f - (stringLength - 7) / 9f;
                    calneVelValueLabels[i].transform.localScale = Vector3.Scale(new Vector3(prefabScale, prefabScale, 1), new Vector3(reduceMeType, reduceMeType, 0));
                }
                else
                {
                    calneVelValueLabels[i].transform.localScale = new Vector3(prefabScale, prefabScale, 1);
                }
                calneVelValueLabels[i].text                 = FormatNumber(payout);
            }
        }

        if (BingoValue != null)     BingoValue.text       = FormatNumber(scoreCalc.potentialBingoWinning);
        if (DoubleBingoValue != null)   DoubleBingoValue.text = FormatNumber(scoreCalc.potentialDoubleBingoWinning);
        if (TripleBingoValue != null)   TripleBingoValue.text = FormatNumber(scoreCalc.potentialTripleBingoWinning);
        if (MegaBingoValue != null)     MegaBingoValue.text   = "+"+FormatNumber(scoreCalc.potentialMegaBingoWinning);
        if (BonusBingoValue != null)    BonusBingoValue.text  = "+" + FormatNumber(scoreCalc.potentialDoubleBingoWinning);

        // Each result label copies the matching main label's text, so it needs that main label
        // assigned too.
        if (ResultBingoValue != null) ResultBingoValue.text             = BingoValue.text;
        if (ResultDoubleBingoValue != null) ResultDoubleBingoValue.text = DoubleBingoValue.text;
        if (ResultTripleBingoValue != null) ResultTripleBingoValue.text = TripleBingoValue.text;
        if (ResultMegaBingoValue != null) ResultMegaBingoValue.text     = MegaBingoValue.text;
        if (ResultBonusBingoValue != null) ResultBonusBingoValue.text   = BonusBingoValue.text;

        walletLabel.text = FormatNumber(BingoWallet.Instance.GetTokenBalance()); //We take the wallet balance updated value but we don't subtract it until the game starts
    }

    string FormatNumber(long numberValue)
    {
        // "n0" formats with the current culture's group separators and no decimals, so 1234567
        // becomes "1,234,567" under an en-US culture.
        return string.Format("{0:n0}", numberValue);
    }

    string FormatNumber(float numberValue)
    {
        // The float overload rounds to a whole number in the same format.
        return string.Format("{0:n0}", numberValue);
    }

    public override void DeactivateScreen()
    {
        gameObject.SetActive(false);
    }

    public override bool HandleEvent(IBingoEvent evt)
    {
        // Comparing GetType exactly means subclasses of these event types fall through unhandled.
        if (evt.GetType() == typeof(BingoGameStartEvent))
        {
            DeactivateScreen();
        }
        else if (evt.GetType() == typeof(BingoGameResultsEvent))
        {
        }
        else if (evt.GetType() == typeof(BingoGameSetupEvent))
        {
            ActivateScreen();

            // The flag is cleared before adjusting, so only the first setup event after it is set
            // recalculates the starting bet.
            if (adjustStartingBetAtSetup)
            {
                adjustStartingBetAtSetup = false;
                AdjustStartingBet();
            }
        }
        else if (evt.GetType() == typeof(BingoSetupCardValueChange))
        {
            ProcessCardValueChange((BingoSetupCardValueChange) evt);
        }
        else if (evt.GetType() == typeof(BingoSetupCardNumberChange))
        {
            ProcessCardSelection(((BingoSetupCardNumberChange) evt).CardNumber);
        }

        // Always reports false, whichever event arrived.
        return false;
    }

    public override bool CleanupListeners()
    {
        base.CleanupListeners();

        // Skips detaching when the event manager no longer exists, so teardown never touches a
        // missing manager.
        if (SceneSingleton<BingoEventManager>.Exists)
        {
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoSetupCardValueChange");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoSetupCardNumberChange");
        }

        return true;
    }
}
