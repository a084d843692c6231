/*
 * Shows the end-of-round results, credits the winnings, and counts the displayed figures up and
 * down before the game resets. A results event activates the screen when the layout matches.
 * Activation fills the labels from BingoScoreCalculator, fires analytics, adds the results total
 * to BingoWallet and reports any active scripted bonus. A later request-reset event records the
 * requesting object and starts ProcessReset. That runs TickWallet alongside a winnings countdown,
 * coin flights and tick sounds. TickWallet stops those effects, re-enables the requester's
 * collider, optionally opens progression and triggers the reset event. extraBallsPurchases is
 * zeroed on each start event and counts successful purchases until the results.
 */
using Raltero.Services.NetworkServices;
using Modules.Game.Scripts.App;
using System.Collections;
using System.Collections.Generic;
using Games.CalneVel;
using Games.CalneVel.ScriptedBonus;
using UnityEngine;
using Zenject;

public class BingoResultsState : BingoScreenState
{

    /// <summary>
    /// Each successful purchase adds this many balls; analytics reports purchases times this, so 2
    /// purchases give 6 extra balls.
    /// </summary>
    private const int ExtraBallsPerPurchase = 3;
    /// <summary>
    /// Upper limit applied by CountBonusBalls.
    /// </summary>
    private const int MAX_BONUS_BALLS = 10;
    private const int NumberOfCards = 10;

    public ScreenLayout screenLayout;

    public Camera camera;
    public UILabel totalWallet;
    public UILabel cardsPlayed;
    public UILabel betPerCard;
    public UILabel totalBet;
    public UILabel prizeBallWinnings;
    public UILabel globalWinnings;
    public UILabel totalWinnings;
    public UILabel prizeWinningsTitleLabel;
    public BingoFTUEControl bingoFTUE;
    public UILabel freeGameLabel;
    public BingoCardWinningsRow[] winningRows;
    private Vector3 totalOriginalSize;

    // menu will wait for this object to reset
    // not all reset with the game, such as bonus spending
    GameObject resetRequester;
    public Transform coinStart;
    public Transform coinEnd;
    public GameObject coinToCopy;
    public BingoCardResults[] cardResults;
    /// <summary>
    /// Seconds TickWallet waits before counting up, applied only when there are winnings.
    /// </summary>
    float tickStartDelay = 1.0f;
    /// <summary>
    /// Seconds FlyCoins waits before spawning the first coin.
    /// </summary>
    float coinStartDelay = 0.01f;
    /// <summary>
    /// When false, ProcessReset and TickWallet skip all counting, coins and sounds, and TickWallet
    /// goes straight to enabling the requester and triggering the reset.
    /// </summary>
    public bool ShowBalance;
    public bool isCoinAnimation = true;
    private IBalanceModel _balanceModel;
    private IBingoStateService _bingoStateService;
    private IScriptedBonusService _scriptedBonusService;
    private IGameAnalyticsService _gameAnalyticsService;
    /// <summary>
    /// Zeroed on each start event and incremented for each successful extra-ball purchase response.
    /// </summary>
    private int extraBallsPurchases = 0;

    /// <summary>
    /// Called by Zenject injection; the balance subscription made here is removed in OnDestroy.
    /// </summary>
    [Inject]
    public void Init(
        IBalanceModel balanceModel,
        IBingoStateService bingoStateService,
        IScriptedBonusService scriptedBonusService,
        IGameAnalyticsService gameAnalyticsService)
    {
        _balanceModel = balanceModel;
        _bingoStateService = bingoStateService;
        _scriptedBonusService = scriptedBonusService;
        _gameAnalyticsService = gameAnalyticsService;

        _balanceModel.BalanceUpdated += HandleRalteroApplicationInstanceTokenBalanceChanged;
    }

    public override void OnDestroy()
    {
        _balanceModel.BalanceUpdated -= HandleRalteroApplicationInstanceTokenBalanceChanged;
    }

    public override void Start()
    {
        // base.Start also registers the results and setup events and hides the object.
        base.Start();
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameStartEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameRequestResetEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameResetEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoPurchaseExtraBallsResponse");
    }

    public override bool CleanupListeners()
    {
        base.CleanupListeners();
        SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameStartEvent");
        SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameRequestResetEvent");
        SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameResetEvent");
        SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoPurchaseExtraBallsResponse");
        return true;
    }

    /// <summary>
    /// Ignores its arguments and reads the current token balance from BingoWallet, so the label
    /// shows the full balance whenever a balance update fires.
    /// </summary>
    private void HandleRalteroApplicationInstanceTokenBalanceChanged(long oldBalance, long newBalance, BalanceType balanceType = BalanceType.token)
    {
        totalWallet.text = FormatNumber(BingoWallet.Instance.GetTokenBalance());
    }

    /// <summary>
    /// Runs on each matching activation and also changes state, because the wallet is credited with
    /// the results total here. ProcessReset and TickWallet assume that credit has already been
    /// applied, since they count up from balance minus winnings.
    /// </summary>
    private void PopulateScores()
    {
        BingoScoreCalculator calculator = BingoScoreCalculator.Instance;

        for (int i = 0; i < winningRows.Length; i++)
        {
            winningRows[i].PopulateRow();
        }
        if (cardsPlayed != null)
        {
            cardsPlayed.text = calculator.SelectedCards + " x";
        }
        if (betPerCard != null)
        {
            betPerCard.text = FormatNumber(calculator.cardValue);
        }
        if (prizeBallWinnings != null)
        {
            prizeBallWinnings.text = FormatNumber(calculator.GetPrizeTotal());
        }
        if (globalWinnings != null)
        {
            globalWinnings.text = FormatNumber(calculator.GetGlobalPrizeTotal());
        }
        if (totalBet != null)
        {
            // The total wager is the bet per card times the number of cards, e.g. 2000 x 3 = 6000.
            totalBet.text = FormatNumber(calculator.cardValue * calculator.SelectedCards);
        }

        //Multi-play card results..
        int totalDaubs = 0;
        int totalNonDaubs = 0;

        // Card results are set up with 1-based card numbers, matching the score indices
        // 1..SelectedCards.
        for(int i = 0; i < cardResults.Length; i++)
        {
            cardResults[i].SetupFromCard(i + 1);
        }

        foreach (BingoCard boardCard in BingoCardManager.Instance.cardList)
        {
            totalDaubs += boardCard.GetDaubedNumbers();
            totalNonDaubs += boardCard.GetNonDaubedNumbers();
        }

        //Fire tracking messages
        _gameAnalyticsService.FireBingoResult(
            calculator.GetTotalBingos(),
            calculator.GetTotalMegaBingos(),
            calculator.GetResultsTotal(),
            calculator.cardValue * calculator.SelectedCards, // wagerCost
            calculator.SelectedCards, // cardsPlayed
            CountBonusBalls(), // numBonusBalls
            extraBallsPurchases * ExtraBallsPerPurchase, // numExtraBalls
            extraBallsPurchases, // extraBallsPurchases
            totalDaubs,
            totalNonDaubs,
            BingoGameControl.Instance.GameSpeedIndexAtStart + 1,
            BingoGameControl.Instance.GameSpeedIndex + 1);

        BingoWallet.Instance.AdjustTokenBalance(calculator.GetResultsTotal());

        List<string> bonuses = _scriptedBonusService.GetActiveBonuses();
        // Only the first active bonus is reported. Winnings accumulate by tier: MegaBingo sums all
        // four potentials, TripleBingo the first three, and so on. Any other name reports 0.
        if (bonuses.Count > 0)
        {
            string selectedBonus = bonuses[0];
            long winnings = 0;
            if (selectedBonus == "SingleBingo")
            {
                winnings = calculator.potentialBingoWinning;
            }
            else if (selectedBonus == "DoubleBingo")
            {
                winnings = calculator.potentialBingoWinning + calculator.potentialDoubleBingoWinning;
            }
            else if (selectedBonus == "TripleBingo")
            {
                winnings = calculator.potentialBingoWinning + calculator.potentialDoubleBingoWinning + calculator.potentialTripleBingoWinning;
            }
            else if (selectedBonus == "MegaBingo")
            {
                winnings = calculator.potentialBingoWinning + calculator.potentialDoubleBingoWinning + calculator.potentialTripleBingoWinning + calculator.potentialMegaBingoWinning;
            }
            _scriptedBonusService.ReportBonusAwarded(selectedBonus, new ScriptedBonusReportParams(winnings));
        }

        // Shows the balance before the credit, e.g. 42,000 after crediting 8,000 to reach 50,000;
        // TickWallet later counts it up to 50,000. Because this is set after the credit, it
        // overwrites anything the balance handler wrote during the adjustment.
        totalWallet.text = FormatNumber(BingoWallet.Instance.GetTokenBalance() - BingoScoreCalculator.Instance.GetResultsTotal());
        totalWinnings.text = FormatNumber(calculator.GetResultsTotal());

        //Offset audio so quit event firing before doesn't instantly silence it            
        Invoke("PlayAudio", 1.0f);
    }

    /// <summary>
    /// Sums bingosReceived across every score entry, including index 0, and caps the sum at
    /// MAX_BONUS_BALLS; e.g. counts of 4, 5 and 3 give 12, reported as 10.
    /// </summary>
    public int CountBonusBalls()
    {
        int bingoCount = 0;
        for (int i = 0; i < BingoScoreCalculator.Instance.cardScores.Length; i++)
        {
            bingoCount += BingoScoreCalculator.Instance.cardScores[i].bingosReceived;
        }
        bingoCount = Mathf.Min(bingoCount, MAX_BONUS_BALLS);
        return bingoCount;
    }
    /// <summary>
    /// A mega bingo takes precedence over the amount. Otherwise any positive total plays the win
    /// sound, and a zero total plays the lose sound.
    /// </summary>
    private void PlayAudio()
    {
        long resultsTotal = BingoScoreCalculator.Instance.GetResultsTotal();

        if (BingoScoreCalculator.Instance.HasMegaBingo())
        {
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(
                new BingoPlayAudioEvent("MegaWin"));
        }
        else if (resultsTotal > 0)
        {
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(
                new BingoPlayAudioEvent("CardWin"));
        }
        else
        {
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(
                new BingoPlayAudioEvent("CardLose"));
        }
    }

    //Coroutines should always return an IEnumerator or IEnumerable
    private IEnumerator ProcessReset(bool openProgressionOnFinish = false)
    {
        //Replaced with immediate reset on fade... 
        yield return new WaitForSeconds(0f);

        long resultsTotal = BingoScoreCalculator.Instance.GetResultsTotal();

        //The tick up updates balance to Balance = Balance + Winnings and updates wallet balance positive
        StartCoroutine("TickWallet", openProgressionOnFinish);

        if (ShowBalance)
        {
            //Balance all set up before we decrement the $ win count
            if (resultsTotal > 0)
            {
                if (isCoinAnimation)
                {
                    //Calling these in here makes them look laggy (they should not, they have delays)
                    StartCoroutine("TickSounds");
                    // These are started by name because TickWallet stops them with StopCoroutine
                    // by name, which only affects coroutines started that way.
                    StartCoroutine("FlyCoins");
                }
                SceneSingleton<BingoEventManager>.Instance.TriggerEvent(
                    new BingoPlayAudioEvent("CoinWin"));
            }

            //New method, let's fire every 60th of a second
            int countSpeed = Mathf.RoundToInt(resultsTotal / 30);

            if (countSpeed < 1)
            {
                countSpeed = 1;
            }

            long displayedWinnings = resultsTotal;

            // Counts the winnings label down to zero, one step per frame, while TickWallet counts
            // the wallet up; a zero total skips the loop.
            while (displayedWinnings > 0)
            {
                displayedWinnings -= countSpeed;

                if (displayedWinnings < 0)
                {
                    displayedWinnings = 0;
                }
                totalWinnings.text = FormatNumber(displayedWinnings);
                yield return new WaitForEndOfFrame();
            }
        }
    }

    private IEnumerator FlyCoins()
    {
        yield return new WaitForSeconds(coinStartDelay);

        float coinInterval = 0.1f;
        float flightTime = 0.25f;

        // Spawns a coin every 0.1 seconds until TickWallet stops this coroutine. Each coin moves
        // and scales over 0.25 seconds and is destroyed when its flight ends.
        while (true)
        {
            Transform coin = GameObject.Instantiate(coinToCopy, Vector3.zero, Quaternion.identity).transform;
            coin.localScale = Vector3.one * 0.3f;
            coin.parent = this.transform;

            coin.position = coinStart.position - Vector3.forward;
            iTween.MoveTo(coin.gameObject, coinEnd.position - Vector3.forward, flightTime);
            iTween.ScaleBy(coin.gameObject, Vector3.one * 0.5f, flightTime);
            Destroy(coin.gameObject, flightTime);

            yield return new WaitForSeconds(coinInterval);
        }
    }

    private IEnumerator TickWallet(bool openProgressionOnFinish = false)
    {
        if (ShowBalance)
        {
            //Balance all set up before we decrement the $ win count
            long totalWinnings = BingoScoreCalculator.Instance.GetResultsTotal();

            if (totalWinnings > 0)
            {
                yield return new WaitForSeconds(tickStartDelay);
            }

            //New method, let's fire every 60th of a second
            int countSpeed = Mathf.RoundToInt(totalWinnings / 30);

            if (countSpeed < 1)
            {
                countSpeed = 1;
            }

            // Starts from the balance minus the winnings, the value PopulateScores put in the
            // label, and counts up to the current balance with the same step as the countdown,
            // e.g. 42,000 rising by 266 per frame to 50,000.
            long displayedWinnings = (BingoWallet.Instance.GetTokenBalance() - totalWinnings);
            long finalWinnings = displayedWinnings + totalWinnings;
            while (displayedWinnings < finalWinnings)
            {
                displayedWinnings += countSpeed;

                if (displayedWinnings > finalWinnings)
                {
                    displayedWinnings = finalWinnings;
                }
                totalWallet.text = FormatNumber(displayedWinnings);
                yield return new WaitForEndOfFrame();
            }
        }

        // do you want to wait for the results to be collected before letting
        // the rest of the game reset or go back to menu?
        resetRequester.GetComponent<Collider>().enabled = true;

        StopCoroutine("TickSounds");
        StopCoroutine("FlyCoins");

        // HACK: assume we're headed back to progression
        if (openProgressionOnFinish)
        {
            _bingoStateService.ShowProgression();
            BroadcastMessage("ShowProgression", SendMessageOptions.DontRequireReceiver);
        }

        // Fired last, after all counting, because the reset event makes BingoScoreCalculator clear
        // the scores the totals here came from.
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGameResetEvent());

        yield return null;
    }

    /// <summary>
    /// Triggers a CoinTick audio event every 0.05 seconds until TickWallet stops it by name.
    /// </summary>
    IEnumerator TickSounds()
    {
        float tickDelay = 0.05f;
        BingoEventManager inst = SceneSingleton<BingoEventManager>.Instance;

        while (true)
        {
            inst.TriggerEvent(new BingoPlayAudioEvent("CoinTick"));
            yield return new WaitForSeconds(tickDelay);
        }
    }

    /// <summary>
    /// Universal activates on any device; Phone is skipped when tabletLayout is set, and Tablet is
    /// skipped when it is not. Returning early also skips PopulateScores, so only a matching
    /// instance credits the wallet and fires analytics.
    /// </summary>
    override public void ActivateScreen()
    {
        //If the layout doesn't match ours, don't activate on the wrong layout.
        //Universal layout will result in it going all the time:
        if (screenLayout != ScreenLayout.Universal)
        {
            if (screenLayout == ScreenLayout.Phone && BingoGameControl.Instance.tabletLayout)
            {
                //Failed to create the result because of mismatched layout
                return;
            }
            else if (screenLayout == ScreenLayout.Tablet && !BingoGameControl.Instance.tabletLayout)
            {
                //Failed to create the result because of mismatched layout
                return;
            }
        }

        gameObject.SetActive(true);

        // The title label is optional on either branch.
        if (BingoProgressionManager.Instance != null && BingoProgressionManager.Instance.IsPuzzleProgressionActive && prizeWinningsTitleLabel != null)
        {
            prizeWinningsTitleLabel.text = "Puzzle Piece Winnings";
        }
        else if (prizeWinningsTitleLabel != null)
        {
            prizeWinningsTitleLabel.text = "Prize Ball Winnings";
        }


        PopulateScores();
    }

    override public void DeactivateScreen()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The n0 format adds group separators and no decimals, e.g. 1234567 shows as 1,234,567 under
    /// an English culture.
    /// </summary>
    string FormatNumber(long numberValue)
    {
        return string.Format("{0:n0}", numberValue);
    }

    #region IBingoEventListener implementation

    override public bool HandleEvent(IBingoEvent evt)
    {
        if (evt.GetType() == typeof(BingoGameStartEvent))
        {
            extraBallsPurchases = 0;
            _gameAnalyticsService.FireBingoSessionStarted(bingoFTUE != null && bingoFTUE.enableFTUE,
                BingoWallet.Instance.GetCurrentWager(),
                BingoScoreCalculator.Instance.cardValue,
                BingoScoreCalculator.Instance.SelectedCards,
                BingoGameControl.Instance.GameSpeedIndex + 1);
        }
        if (evt.GetType() == typeof(BingoGameRequestResetEvent))
        {
            // A requester carrying a BingoProgressionButton makes TickWallet open progression once
            // the counting is done.
            resetRequester = ((BingoGameRequestResetEvent)evt).Requester;

            if (resetRequester.GetComponent<BingoProgressionButton>() != null)
            {
                StartCoroutine("ProcessReset", true);
            }
            else
            {
                StartCoroutine("ProcessReset", false);
            }
        }
        if (evt.GetType() == typeof(BingoGameResetEvent))
        {
            // freeGameLabel is cleared only when totalBet is assigned; this undoes the FTUE
            // changes made on setup.
            if (totalBet)
            {
                totalBet.gameObject.SetActive(true);
                if (freeGameLabel)
                {
                    freeGameLabel.text = "";
                }
            }
        }
        if (evt.GetType() == typeof(BingoGameResultsEvent))
        {
            ActivateScreen();
        }
        // On setup with the FTUE enabled, the wager is hidden and the free-game text is shown; the
        // reset event restores both.
        if (evt.GetType() == typeof(BingoGameSetupEvent))
        {
            //Hack for hiding totalbet on FTUE hmm offer for % off check
            if (bingoFTUE != null && bingoFTUE.enableFTUE)
            {
                if (totalBet)
                {
                    totalBet.gameObject.SetActive(false);
                }
                if (freeGameLabel)
                {
                    freeGameLabel.text = "FREE GAME!";
                }
            }
            DeactivateScreen();
        }
        // Only successful responses are counted.
        if (evt.GetType() == typeof(BingoPurchaseExtraBallsResponse) && ((BingoPurchaseExtraBallsResponse)evt).Response_Success)
        {
            extraBallsPurchases++;
        }
        return false;
    }

    #endregion

    public enum ScreenLayout
    {
        Universal,
        Tablet,
        Phone
    }
}
