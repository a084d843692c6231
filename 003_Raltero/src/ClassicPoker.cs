/*
 * Runs one table of five-card draw video poker from bet selection through the first deal, holds,
 * the second deal, the payout and an optional double-or-nothing round. Phases move by raising
 * "StateChanged" through EventManager, and the handlers registered in Start react to the phase
 * names that come back; CardsStatesController.CurrentState gates the bet buttons and card clicks.
 * Deal alternates between first-deal and second-deal behaviour through the firstDeal flag, which
 * the two view coroutines flip once their animations end. Stakes are debited and wins credited
 * through the balance service in token currency, and each step reports to the poker event wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Frame.FeatureConfig;
using Frame.ScreenManagement;
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Generic;
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker;
using Games.classic_video_poker.ScriptsOnly.Scripts.Misc;
using Games.classic_video_poker.ScriptsOnly.Scripts.UI;
using Raltero.Modules.Games;
using Raltero.Services.AudioManager;
using Raltero.Services.FeatureConfig;
using Raltero.Services.NetworkServices;
using UnityEngine;
using Zenject;

public class ClassicPoker : MonoBehaviour
{
    [SerializeField] private Camera xpCamera;
    [SerializeField] private Transform xpStartTransform;
    [SerializeField] private GameObject LogoRegular;
    [SerializeField] private GameObject LogoHighRoller;

    public long[] bets;
    /// <summary>
    /// Shared by every instance and read through GetBet and UpdateBetView; Start may replace this
    /// reference with HIGH_ROLLER_BETS, and that change stays in place for the rest of the process
    /// because the field is static.
    /// </summary>
    public static long[] BETS = {10, 50, 100, 500, 1000, 5000, 10000, 50000, 100000, 500000, 1000000, 5000000, 10000000, 50000000};
    public static long[] HIGH_ROLLER_BETS = {50000, 100000, 150000, 200000, 250000, 300000, 400000, 500000, 750000, 1000000, 5000000, 10000000, 25000000, 50000000};
    public static bool HIGH_ROLLER = true;
    /// <summary>
    /// Index into BETS, kept from 0 to BETS.Length - 1 by IncreaseBetImpl and DecreaseBet; the bet
    /// buttons are disabled at each end.
    /// </summary>
    private int betIndex; //public, but indirect and read-only
    public int BetIndex{get{ return betIndex;}}

    /// <summary>
    /// Indexed by speedController.Speed in every card animation, so Speed has to stay within this
    /// array's length; a zero entry makes the cards flip all at once without a tween wait.
    /// </summary>
    [SerializeField] private float[] gameSpeeds = {0.4f, 1f, 1f, 4f}; //wait times for flipping of the cards
    [SerializeField] private float timeToShowWinnings = 0.3f;
    [SerializeField] private float timeToHighlightCardSecondDeal = 1f;
    [SerializeField] private float timeToHighlightCardFirstDeal = 2f;
    [SerializeField] private float timeToHoldFirstDeal = .5f;
    [SerializeField] private float messageBlinkSpeed = .8f;
    [SerializeField] private iTween.EaseType flipTween;

    [SerializeField] private WinController winController;
    [SerializeField] private SpeedController speedController;
    [SerializeField] private Paytable paytable;

    [SerializeField] private float DONWaitBeforeFlippingCards = .2f;
    [SerializeField] private float DONWaitAfterFlippingCards = .2f;
    [SerializeField] private float timeToDONPopup = 1f;

    private Deck cardsDeck;
    private PokerHand pokerHand;
    private Card[] hand;
    /// <summary>
    /// True while the next Deal starts a new hand; false between the end of FirstDealView and the
    /// highlight delay in SecondDealView, when Deal draws replacements instead.
    /// </summary>
    private bool firstDeal = true;
    /// <summary>
    /// Shared stop flag for every Blink coroutine: clearing it stops both prompt blinks, not only
    /// the one passed to CancelBlink.
    /// </summary>
    private bool blink = true;
    /// <summary>
    /// Amount at stake in the double-or-nothing round; set by CheckWinning, doubled on each double
    /// win, and cleared by Deal.
    /// </summary>
    private long currentHandWinning;
    /// <summary>
    /// Number of double wins in a row for the current hand; three ends the double round.
    /// </summary>
    private int timesDONWin = 0;

    private readonly Rect cheatMenuButtonRect = new Rect(5, Screen.height - 35, 100, 30);
    private bool allowCheats = false;
    private bool showCheatButtons = false;
    private bool showCheatHandMenu = false;
    private string selectedCheat = "";
    /// <summary>
    /// Hand used by the CUSTOM_DEBUG_HAND choice in Cheat.
    /// </summary>
    private Card[] cheatHand;

    [SerializeField] private UILabel results;
    [SerializeField] private UILabel betValue;
    [SerializeField] private UILabel DealLabel;
    [SerializeField] private UISprite dealToBegin;
    [SerializeField] private UISprite dealToAgain;
    [SerializeField] private UIImageButtonExtended betDown;
    [SerializeField] private UIImageButtonExtended betUp;
    [SerializeField] private GameObject HelpPanel;
    [SerializeField] private GameObject donPopup;
    [SerializeField] private UILabel donBet;
    [SerializeField] private CardView[] playerHand;
    [SerializeField] private int _framesToReenable = 2;

    [Space(10)]
    [Tooltip("Temporary hack")] // Temporary hack to get the onBack handler working when coming back from a promo modal screen
    [SerializeField] private GameObject[] _toDisableAndEnable;

    private IBalanceModel _balanceModel;
    private IBalanceService _balanceService;
    private IGameActivationService _gameActivationService; //presence indicates Loading sequence.
    private IScreenModel _screenModel;
    private IInstantiator _instantiator;
    private IFeatureConfigModel _featureConfigModel;
    private bool _isHighRoller;
    private string _source = "videoPoker";

    private PokerGameEventPropertyWrapper _wrapper;
    /// <summary>
    /// Forced second-deal hand that Cheat sets; Deal uses it once, only while allowCheats is on,
    /// and then clears it.
    /// </summary>
    private Card[] cards;

    /// <summary>
    /// Zenject calls this method with the bound services before Start runs; if the object carries
    /// an AudioSource, its output goes to the music mixer group.
    /// </summary>
    [Inject]
    public void Init(IBalanceModel balanceModel, IBalanceService balanceService, IGameActivationService gameActivationService, IScreenModel screenModel,
        IInstantiator instantiator, IAudioManagerService audioManagerService, IFeatureConfigModel featureConfigModel)
    {
        _balanceModel = balanceModel;
        _balanceService = balanceService;
        _gameActivationService = gameActivationService;
        _screenModel = screenModel;
        _instantiator = instantiator;
        _featureConfigModel = featureConfigModel;
        var audioSource = gameObject.GetComponent<AudioSource>();
        if (audioSource != null)
        {
            audioSource.outputAudioMixerGroup = audioManagerService.GetAudioMixerGroup(AudioChannels.MusicAudioGroup);
        }
    }

    /// <summary>
    /// The getter returns false, so Awake copies false into HIGH_ROLLER and Start keeps the regular
    /// bet list and logo.
    /// </summary>
    private bool IsHighRoller
    {
        get
        {
            return false;
        }
    }

    private void Awake()
    {
        // Set in Awake so the static flag is current before any Start method reads it, including
        // the one in this class.
        HIGH_ROLLER = IsHighRoller; // LC - 2093 : Need to do this earlier
    }

    private void Start()
    {
        //LC - 657 : Loading sequence update
        _gameActivationService.UpdateGameActivateState(GameActivationState.Loading);

        // Handlers are registered before the StateChanged trigger at the end of Start, so the
        // phase events that follow from it reach this object.
        EventManager.RegisterEvent("PokerInit", Event_Init);
        EventManager.RegisterEvent("DONPopup", Event_DON);
        EventManager.RegisterEvent("DONDeal", Event_DON_Deal);
        EventManager.RegisterEvent("BetPhase", Event_BetPhase);

        // Loading sequence update
        _gameActivationService.UpdateGameActivateState(GameActivationState.Started);
        _balanceService.LoadBalanceAsync(null, Raltero.Services.NetworkServices.BalanceType.token);
        _wrapper = _instantiator.Instantiate<PokerGameEventPropertyWrapper>();

        // Swaps the static bet list before Event_Init picks the starting bet, so the
        // auto-selection and the paytable steps use the high roller amounts.
        if (HIGH_ROLLER)
        {
            BETS = HIGH_ROLLER_BETS;
            LogoRegular.SetActive(false);
            LogoHighRoller.SetActive(true);
        }

        EventManager.TriggerEvent("StateChanged", "PokerInit");
    }

    /// <summary>
    /// Sets up a fresh deck and the blinking prompts, enters BetPhase, then steps the bet up toward
    /// a tenth of the balance.
    /// </summary>
    private void Event_Init(object[] param)
    {
        UpdateBetView();
        betDown.disabled = true;
        dealToBegin.gameObject.SetActive(true);
        cardsDeck = new Deck();

        StartCoroutine(Blink(messageBlinkSpeed, dealToBegin));
        StartCoroutine(Blink(messageBlinkSpeed, dealToAgain));
        Input.multiTouchEnabled = true;
        // IncreaseBetImpl returns false unless the current state is BetPhase, so this trigger has
        // to come before the stepping loop below.
        EventManager.TriggerEvent("StateChanged", "BetPhase");

        // Steps up while the next bet is closer to a tenth of the balance than the current one;
        // for example a balance of 12,000 gives 1,200, and with the regular list the loop moves
        // 10, 50, 100, 500 up to 1,000 and stops because 1,000 is closer than 5,000.
        float bal = Mathf.Round(_balanceModel.Balance / 10);
        int i = 0;
        if (bal > BETS[0])
        {
            // The break when i reaches the last index stops BETS[i + 1] from being read past the
            // end of the array.
            while (Mathf.Abs(bal - BETS[i]) > Mathf.Abs(bal - BETS[i + 1]))
            {
                i++;
                // Each step moves betIndex and the paytable selection together, so after the loop
                // betIndex matches i.
                IncreaseBetImpl(false); // Don't send analytics
                if (i == BETS.Length - 1) break;
            }
        }

        // Started last so the listed objects are toggled only once the table is set up.
        StartCoroutine(DisableToReenableAfterFrames());
    }

    /// <summary>
    /// Restarts the "deal again" blink only after the first hand, when the "deal to begin" prompt
    /// has been hidden, and only if a Deal stopped the blinking earlier.
    /// </summary>
    private void Event_BetPhase(object[] param)
    {
        if (!dealToBegin.gameObject.activeSelf)
        {
            dealToAgain.gameObject.SetActive(true);
            if (!blink)
            {
                blink = true;
                StartCoroutine(Blink(messageBlinkSpeed, dealToAgain));
            }
        }        
    }

    /// <summary>
    /// EventManager registrations outlive this object, so the handlers added in Start are removed
    /// here; multitouch is switched back off for the next scene.
    /// </summary>
    private void OnDestroy()
    {
        Input.multiTouchEnabled = false;
        EventManager.RemoveEvent("PokerInit", Event_Init);
        EventManager.RemoveEvent("DONPopup", Event_DON);
        EventManager.RemoveEvent("DONDeal", Event_DON_Deal);
        EventManager.RemoveEvent("BetPhase", Event_BetPhase);
    }

    /// <summary>
    /// Toggles the sprite's visibility every waitTime seconds until the shared blink flag is
    /// cleared.
    /// </summary>
    private IEnumerator Blink(float waitTime, UISprite obj)
    {
        while (blink)
        {
            obj.enabled = !obj.enabled;
            yield return new WaitForSeconds(waitTime);
        }
    }

    /// <summary>
    /// Leaves the sprite hidden whatever point of the blink cycle it was at.
    /// </summary>
    private void CancelBlink(UISprite obj)
    {
        blink = false;
        obj.enabled = false;
    }

    public long GetBet()
    {
        return BETS[betIndex];
    }

    private void UpdateBetView()
    {
        // The "#,#" format adds invariant-culture thousands separators, so 50000 shows as
        // "50,000".
        betValue.text = BETS[betIndex].ToString("#,#", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Moves one step up the bet list and keeps the label, the paytable row and the button states
    /// in step with it; sendAnalytics is false for the automatic steps in Event_Init.
    /// </summary>
    private bool IncreaseBetImpl(bool sendAnalytics)
    {
        int oldBet = betIndex;

        if (CardsStatesController.CurrentState != "BetPhase")
            return false;

        // Re-enabled before the top-of-list check, because any successful step up leaves room to
        // go back down.
        betDown.disabled = false;

        // Already at the top: nothing changes and false is returned.
        if (betIndex == BETS.Length - 1)
        {
            return false;
        }

        betIndex++;
        UpdateBetView();
        paytable.SelectNextBet();

        if (betIndex == BETS.Length - 1)
        {
            betUp.disabled = true;
        }

        if (sendAnalytics)
            _wrapper.SendBetChangeEvent(BETS[betIndex], BETS[oldBet]);
        return true;
    }
    
    /// <summary>
    /// Entry point for the bet-up button; it ignores presses while a modal screen is open and
    /// always reports the change.
    /// </summary>
    public bool IncreaseBet()
    {
        if(_screenModel.ModalState) return false;
        
        return IncreaseBetImpl(true);
    }

    /// <summary>
    /// Mirror of IncreaseBetImpl for the bet-down button, with the modal check included; at index 0
    /// it returns false with nothing changed.
    /// </summary>
    public bool DecreaseBet()
    {
        if(_screenModel.ModalState) return false;
        var oldBet = betIndex;

        if (CardsStatesController.CurrentState != "BetPhase")
            return false;

        betUp.disabled = false;

        if (betIndex == 0)
        {
            return false;
        }

        betIndex--;
        UpdateBetView();
        paytable.SelectPrevBet();

        if (betIndex == 0)
        {
            betDown.disabled = true;
        }
        _wrapper.SendBetChangeEvent(BETS[betIndex], BETS[oldBet]);
        return true;
    }
    
    /// <summary>
    /// Payout multiplier applied to the bet in CheckWinning; a full house on a 1,000 bet pays 9 ×
    /// 1,000 = 9,000. Any result not listed pays 0.
    /// </summary>
    public static int GetPokerResultModifier(PokerHandResult result)
    {
        switch (result)
        {
            case PokerHandResult.JacksOrBetter:
                return 1;
            case PokerHandResult.TwoPair:
                return 2;
            case PokerHandResult.ThreeOfAKind:
                return 3;
            case PokerHandResult.Straight:
                return 4;
            case PokerHandResult.Flush:
                return 6;
            case PokerHandResult.FullHouse:
                return 9;
            case PokerHandResult.FourOfAKind:
                return 25;
            case PokerHandResult.StraightFlush:
                return 50;
            case PokerHandResult.RoyalFlush:
                return 500;
        }

        return 0;
    }
    
    /// <summary>
    /// Display text for a result; results not listed give an empty string, which leaves the result
    /// label blank.
    /// </summary>
    public static string GetPokerResultName(PokerHandResult result)
    {
        switch (result)
        {
            case PokerHandResult.JacksOrBetter:
                return "JACKS OR BETTER";
            case PokerHandResult.TwoPair:
                return "TWO PAIRS";
            case PokerHandResult.ThreeOfAKind:
                return "THREE OF A KIND";
            case PokerHandResult.Straight:
                return "STRAIGHT";
            case PokerHandResult.Flush:
                return "FLUSH";
            case PokerHandResult.FullHouse:
                return "FULL HOUSE";
            case PokerHandResult.FourOfAKind:
                return "FOUR OF A KIND";
            case PokerHandResult.StraightFlush:
                return "STRAIGHT FLUSH";
            case PokerHandResult.RoyalFlush:
                return "ROYAL STRAIGHT FLUSH";
        }

        return "";
    }

    /// <summary>
    /// Loops over hand.Length and indexes playerHand, so the view array needs at least as many card
    /// slots as the hand has cards.
    /// </summary>
    private void ClearHolds()
    {
        for (var i = 0; i < hand.Length; i++)
        {
            playerHand[i].Hold(false);
        }
    }
    
    public void ShowHelpPanel(object sender, EventArgs e)
    {
        HelpPanel.SetActive(true);
        EventManager.TriggerEvent("StateChanged", "Pause");
    }

    /// <summary>
    /// Deactivating and then reactivating the listed objects runs their OnDisable and OnEnable
    /// handlers again after _framesToReenable end-of-frame waits.
    /// </summary>
    private IEnumerator DisableToReenableAfterFrames()
    {
        if(_toDisableAndEnable != null)
        {
            for(var i=0; i < _toDisableAndEnable.Length; ++i) _toDisableAndEnable[i].SetActive(false);
        }
        
        for (var i = 0; i < _framesToReenable; ++i)
        {
            yield return new WaitForEndOfFrame();
        }
        
        if(_toDisableAndEnable != null)
        {
            for(var i=0; i < _toDisableAndEnable.Length; ++i) _toDisableAndEnable[i].SetActive(true);
        }
    }

    /// <summary>
    /// Called twice per hand: the first call stakes the bet and deals five cards, and the second
    /// replaces the cards that are not held and scores the hand.
    /// </summary>
    private void Deal()
    {
        // Returns before anything is touched while a modal screen is open.
        if(_screenModel.ModalState) return;

        currentHandWinning = 0;
        paytable.ResetPrize();
        // Both bet buttons stay locked for the whole hand; they are unlocked again only when a
        // first deal fails the wager check.
        betDown.disabled = true;
        betUp.disabled = true;
        donPopup.SetActive(false);

        xpCamera.WorldToViewportPoint(xpStartTransform.position);

        if (firstDeal)
        {
            // The wager check runs before any state change, so an unaffordable bet leaves the
            // table in its bet phase with both buttons unlocked.
            bool canWager = _balanceModel.CanWager(GetBet(), BalanceType.token);

            if (canWager == false)
            {
                betDown.disabled = false;
                betUp.disabled = false;
                _wrapper.SendOutOfTokensEvent(GetBet());
                return;
            }
            
            EventManager.TriggerEvent("StateChanged", "FirstDeal");

            //balance decrease by deal
            // LC - 1110 : source param
            _balanceService.UpdateBalanceAsync(-GetBet(), _source, null, Raltero.Services.NetworkServices.BalanceType.token);

            // Shuffled on every new hand; the double round reuses this same deck and shuffles it
            // again.
            cardsDeck.Shuffle();
            
            pokerHand = new PokerHand(cardsDeck, 5);
            pokerHand.GetFirstHand();
            hand = pokerHand.GetCards();
            // The wager is recorded on the wrapper before the deal event is sent, so the event
            // carries this hand's bet.
            _wrapper.TokensWagered = (ulong) GetBet();
            _wrapper.SendDealEvent();
            
            StartCoroutine(FirstDealView(hand));

            results.text = "";
            dealToBegin.gameObject.SetActive(false);

            dealToAgain.gameObject.SetActive(false);
            // Stops every blinking prompt through the shared flag; Event_BetPhase starts the "deal
            // again" blink again later.
            CancelBlink(dealToAgain);
            winController.SetWin(0);
        }
        else
        {
            EventManager.TriggerEvent("StateChanged", "SecondDeal");

            results.text = "";

            ClearHolds();

            // CHEATING
            if (selectedCheat != "")
            {
                Cheat(selectedCheat);
                selectedCheat = "";
                showCheatHandMenu = false;
            }

            // A forced hand from Cheat replaces the normal draw only while allowCheats is on, and
            // it is cleared after use.
            if (cards != null && allowCheats)
            {
                hand = cards;
                pokerHand.SetCards(cards);
                cards = null;
            }
            else
            {
                pokerHand.GetSecondHand();
                hand = pokerHand.GetCards();
            }

            // Highlight marks from the first deal are cleared before EvaluateHand runs, so the
            // highlights after scoring belong to the final hand.
            foreach (var t in hand)
            {
                t.IsHighlightCard = false;
            }

            pokerHand.EvaluateHand();

            StartCoroutine(SecondDealView(hand));
        }
    }


    /// <summary>
    /// Turns every card face down, then flips them one by one with a gameSpeeds wait before each,
    /// then waits again before scoring the dealt hand for the label and opening the hold phase.
    /// </summary>
    private IEnumerator FirstDealView(Card[] hand)
    {
        for (int i = 0; i < hand.Length; i++)
        {
            playerHand[i].FlipBack();
            playerHand[i].FlipSpeedIndex = speedController.Speed;
        }

        for (int i = 0; i < hand.Length; i++)
        {
            // With a zero speed all cards rotate without a tween wait and a single flip sound
            // plays after the loop instead of one per card.
            if (gameSpeeds[speedController.Speed] != 0)
            {
                yield return new WaitForSeconds(gameSpeeds[speedController.Speed]);
                StartCoroutine(playerHand[i].Rotate(flipTween, true));
            }
            else
            {
                StartCoroutine(playerHand[i].Rotate(flipTween, false));
            }

            playerHand[i].Initialize(hand[i], false);
        }

        if (gameSpeeds[speedController.Speed] == 0)
        {
            EventManager.TriggerEvent("PlaySound", "flip");
        }

        // Extra wait before the result shows; at speed index 0 with the default values it is 0.4 ×
        // 5 + 0.5 = 2.5 seconds.
        yield return new WaitForSeconds(gameSpeeds[speedController.Speed] * 5 + timeToHoldFirstDeal);

        if (pokerHand.EvaluateHand() >= PokerHandResult.JacksOrBetter)
        {
            results.text = GetPokerResultName(pokerHand.GetHandResult());
        }

        EventManager.TriggerEvent("StateChanged", "HoldPhase");
        // Cleared only after the animation, so until then a card click in ToggleCardHold still
        // sees a first deal and ignores it, and the next Deal still takes the first-deal path.
        firstDeal = false;

        StartCoroutine(HighlightFirstDeal());
    }

    /// <summary>
    /// After a delay, marks the cards that make up a paying hand; the state check skips this if the
    /// player has already left the hold phase.
    /// </summary>
    private IEnumerator HighlightFirstDeal()
    {
        yield return new WaitForSeconds(timeToHighlightCardFirstDeal);

        if (pokerHand.EvaluateHand() >= PokerHandResult.JacksOrBetter && CardsStatesController.CurrentState == "HoldPhase")
        {
            for (int i = 0; i < hand.Length; i++)
            {
                if (hand[i].IsHighlightCard)
                {
                    playerHand[i].WinningCard(true);
                }
            }
        }
    }

    /// <summary>
    /// Only cards that are not held are turned face down and flipped, but every slot is initialized
    /// with its new card; the winnings are then checked after two more delays.
    /// </summary>
    private IEnumerator SecondDealView(Card[] hand)
    {
        for (int i = 0; i < hand.Length; i++)
        {
            if (hand[i].Hold == false)
            {
                playerHand[i].FlipBack();
            }

            playerHand[i].FlipSpeedIndex = speedController.Speed;
        }

        for (int i = 0; i < hand.Length; i++)
        {
            if (hand[i].Hold == false)
            {
                if (gameSpeeds[speedController.Speed] != 0)
                {
                    yield return new WaitForSeconds(gameSpeeds[speedController.Speed]);
                    StartCoroutine(playerHand[i].Rotate(flipTween, true));
                }
                else
                {
                    StartCoroutine(playerHand[i].Rotate(flipTween, false));
                }
            }

            playerHand[i].Initialize(hand[i], false);
        }

        yield return new WaitForSeconds(timeToHighlightCardSecondDeal);
        // Set before the payout so that a Deal press from here on starts a new hand.
        firstDeal = true; //by now you can deal

        HighlightCards();

        yield return new WaitForSeconds(timeToShowWinnings);
        CheckWinning();

        DealLabel.text = "DEAL";
    }

    /// <summary>
    /// A result of Nothing greys out every card; a paying result marks the highlighted cards as
    /// winners and the rest as losers. Results between Nothing and JacksOrBetter leave the card
    /// views as they are.
    /// </summary>
    private void HighlightCards()
    {
        if (pokerHand.GetHandResult() == PokerHandResult.Nothing)
        {
            foreach (var t in playerHand)
            {
                t.LosingCard();
            }
        }
        else if (pokerHand.GetHandResult() >= PokerHandResult.JacksOrBetter)
        {
            for (int i = 0; i < hand.Length; i++)
            {
                if (hand[i].IsHighlightCard)
                {
                    playerHand[i].WinningCard(false);
                }
                else
                {
                    playerHand[i].LosingCard();
                }
            }
        }
    }

    //implemented with OnClickListner (when user clicks cards)
    private void ToggleCardHold(GameObject sender)
    {
        // The clicked object sits two levels below the card view, and the last character of that
        // view's name is read as its 1-based slot, so slot names must end in a single digit from 1
        // to 5.
        var parent = sender.transform.parent.parent.gameObject;
        var cardView = parent.GetComponent<CardView>();
        var pos = int.Parse(parent.name.Substring(parent.name.Length - 1));
        
        // In the double round, slot 1 holds the dealer's card that is already face up, so only
        // slots 2 to 5 can be picked.
        if (CardsStatesController.CurrentState == "DONSelect") //handle flip cards during DON selection
        {
            if (pos <= 1)
            {
                //Do nothing for card[0] because it is already flipped.
            }
            else
            {
                StartCoroutine(DonSelect(cardView, pos - 1));
            }
        }
        else if (firstDeal || CardsStatesController.CurrentState != "HoldPhase")
        {
            return;
        }
        else
        {
            // The Card model and the CardView are updated together, so the hold flag read by
            // SecondDealView matches what is shown.
            hand[pos - 1].ToggleHold();
            playerHand[pos - 1].Hold(hand[pos - 1].Hold);
            if (hand[pos - 1].Hold)
            {
                EventManager.TriggerEvent("PlaySound", "hold");
            }else
            {
                EventManager.TriggerEvent("PlaySound", "unhold");
            }
        }
    }


    /// <summary>
    /// Maps PokerHandResult to the proper value on the paytable
    /// </summary>
    private int MapResultToPrize(PokerHandResult result)
    {
        int prize = 1;

        switch (result)
        {
            case PokerHandResult.JacksOrBetter: prize = 1; break;
            case PokerHandResult.TwoPair: prize = 2; break;
            case PokerHandResult.ThreeOfAKind: prize = 3; break;
            case PokerHandResult.Straight: prize = 4; break;
            case PokerHandResult.Flush: prize = 5;  break;
            case PokerHandResult.FullHouse: prize = 6; break;
            case PokerHandResult.FourOfAKind: prize = 7; break;
            case PokerHandResult.StraightFlush: prize = 8; break;
            case PokerHandResult.RoyalFlush: prize = 9; break;
        }
            

        return prize;
    }

    /// <summary>
    /// Pays the hand and credits the win right away, records the round on the wrapper, and then
    /// either offers the double round after a delay or returns to the bet phase.
    /// </summary>
    public void CheckWinning()
    {
        long won = 0;
        PokerHandResult result = pokerHand.GetHandResult();
        _wrapper.TokensWagered = (ulong) GetBet();
        _wrapper.HandResult = result;
        _wrapper.WonDoubleGame = false;

        // Depends on the result enum placing every paying hand at or above JacksOrBetter.
        if (result >= PokerHandResult.JacksOrBetter)
        {
            won = GetPokerResultModifier(result) * GetBet();
            // Becomes the stake offered in the double round.
            currentHandWinning = won;

            results.text = GetPokerResultName(result);
            AdjustWinnings(won);
           
            paytable.WinPrize(MapResultToPrize(result));
            _wrapper.TokensWon = (ulong) won;
            _wrapper.WinningHand = true;
        }
        else
        {
            results.text = "";
            _wrapper.TokensWon = 0;
            _wrapper.WinningHand = false;
        }
        
        _wrapper.SendRoundOverEvent((long) _wrapper.TokensWon.Value, result.ToString());
        
        // Each new paying hand starts the double chain at zero wins.
        timesDONWin = 0;
        if (won > 0)
        {
            StartCoroutine(PopupDon());
        }
        else
        {
            EventManager.TriggerEvent("StateChanged", "BetPhase");
        }
    }

    private IEnumerator PopupDon()
    {
        yield return new WaitForSeconds(timeToDONPopup);
        EventManager.TriggerEvent("StateChanged", "DONPopup");
    }

    private void PlayWinFanfare()
    {
        EventManager.TriggerEvent("PlaySound", "payout");
        EventManager.TriggerEvent("PlaySound", "coins_payout");
    }

    //Deal + Double
    private void AdjustWinnings(long won)
    {
        PlayWinFanfare();

        // LC - 1110 : source param
        _balanceService.UpdateBalanceAsync(won, _source, null, Raltero.Services.NetworkServices.BalanceType.token);

        winController.SetWin(won);
    }

    /// <summary>
    /// Reads TokensWon, which CheckWinning or DonSelect set last.
    /// </summary>
    public void DONNoThanks()
    {
        _wrapper.SendDoubleNoThanksEvent((long) _wrapper.TokensWon.Value, pokerHand.GetHandResult().ToString());
    }

    public void SpeedChange(int gameSpeed, int change)
    {
        _wrapper.SendSpeedChangeEvent(gameSpeed, change);
    }
    
    public void BetChange(long selectedBet, long previousBet)
    {
        _wrapper.SendBetChangeEvent(selectedBet, previousBet);
    }

    private void Event_DON(object[] param)
    {
        donPopup.SetActive(true);
        // The n0 format shows 9000 as "9,000".
        donBet.text = "WOULD YOU LIKE TO WAGER " + string.Format(CultureInfo.InvariantCulture, "{0:n0}", currentHandWinning) + " TOKENS FOR A CHANCE TO WIN DOUBLE?";
    }

    private void Event_DON_Deal(object[] param)
    {
        StartCoroutine(DonDeal());
    }

    /// <summary>
    /// Takes the current winnings as the stake, turns all five cards face down, and deals the
    /// dealer card face up in slot 1 from a freshly shuffled deck before opening the pick.
    /// </summary>
    private IEnumerator DonDeal()
    {
        paytable.ResetPrize();
        winController.SetWin(0);

        // If the stake can't be covered, the round is dropped and play returns to the bet phase
        // with nothing debited.
        if (!_balanceModel.CanWager(currentHandWinning, BalanceType.token))
        {
            EventManager.TriggerEvent("StateChanged", "BetPhase");
            yield break;
        }

        // LC - 1110 : source param
        _balanceService.UpdateBalanceAsync(-currentHandWinning, _source, null, Raltero.Services.NetworkServices.BalanceType.token);

        yield return new WaitForSeconds(DONWaitBeforeFlippingCards);

        results.text = "CHOOSE A CARD";

        foreach (var t in playerHand)
        {
            t.FlipBack();
        }

        yield return new WaitForSeconds(DONWaitAfterFlippingCards);
        cardsDeck.Shuffle();

        playerHand[0].Initialize(cardsDeck.GetNextCard(), false);
        StartCoroutine(playerHand[0].Rotate(flipTween, true));

        EventManager.TriggerEvent("StateChanged", "DONSelect");
    }

    /// <summary>
    /// Deals the picked card into the chosen slot and compares it with the dealer's card by
    /// CardValue: higher doubles the stake, equal returns it, and lower keeps nothing.
    /// </summary>
    private IEnumerator DonSelect(CardView card, int idx)
    {
        EventManager.TriggerEvent("StateChanged", "DONResults");

        results.text = "";
        playerHand[idx].Initialize(cardsDeck.GetNextCard(), false);
        StartCoroutine(playerHand[idx].Rotate(flipTween, true));

        // Lets the flip finish and leaves a pause before the result is shown.
        yield return new WaitForSeconds(gameSpeeds[speedController.Speed] + timeToDONPopup);
        _wrapper.TokensWagered = (ulong) GetBet();
        
        if (playerHand[0].CardValue < playerHand[idx].CardValue)
        {
            timesDONWin++;

            switch (timesDONWin)
            {
                case 1 :
                    results.text = "2X WINNER!";
                    break;
                case 2 :
                    results.text = "4X WINNER!";
                    break;
                case 3 :
                    results.text = "8X WINNER!";
                    break;
            }

            // The doubled amount is credited in full because the stake was debited in DonDeal;
            // with 9,000 at stake the player gets 18,000 back, a net gain of 9,000, and 18,000
            // becomes the next stake.
            currentHandWinning *= 2;

            AdjustWinnings(currentHandWinning);
            _wrapper.TokensWon = (ulong) currentHandWinning;
            _wrapper.WonDoubleGame = true;
            
            // After three wins in a row (8X) the chain ends and play returns to the bet phase.
            if (timesDONWin < 3)
            {
                EventManager.TriggerEvent("StateChanged", "DONPopup");
            }
            else
            {
                EventManager.TriggerEvent("StateChanged", "BetPhase");
            }
        }
        else //PUSH
        {
            _wrapper.TokensWon = 0;
            _wrapper.WonDoubleGame = false;

            // On a tie the debited stake is returned; on a loss nothing is credited.
            if (playerHand[0].CardValue == playerHand[idx].CardValue)
            {
                AdjustWinnings(currentHandWinning);
                results.text = "PUSH";
            }

            EventManager.TriggerEvent("StateChanged", "BetPhase");
        }

        _wrapper.SendDoubleGameEvent();

    }

    /// <summary>
    /// Steps to the next rank in the same suit, wrapping from Ace to Two; this relies on CardRank
    /// values being consecutive.
    /// </summary>
    private Card NextCardRank(Card current)
    {
        return current.Rank == CardRank.Ace ? new Card(current.Suit, CardRank.Two) : new Card(current.Suit, current.Rank + 1);
    }

    /// <summary>
    /// Steps to the next suit with the same rank, wrapping from Spades to Clubs; this relies on the
    /// CardSuit order.
    /// </summary>
    private Card NextCardSuit(Card current)
    {
        return current.Suit == CardSuit.Spades ? new Card(CardSuit.Clubs, current.Rank) : new Card(current.Suit + 1, current.Rank);
    }

    /// <summary>
    /// Queues a fixed five-card hand for the next second deal, where Deal puts it in place of the
    /// drawn cards; it does nothing unless allowCheats is on, and an unknown name leaves the queued
    /// hand unchanged.
    /// </summary>
    private void Cheat(string payoutType)
    {
        if (!allowCheats) return;

        switch (payoutType)
        {
            case "ROYAL_FLUSH":
                cards = new[]
                {
                    new Card(CardSuit.Hearts, CardRank.Ten),
                    new Card(CardSuit.Hearts, CardRank.Jack),
                    new Card(CardSuit.Hearts, CardRank.Queen),
                    new Card(CardSuit.Hearts, CardRank.King),
                    new Card(CardSuit.Hearts, CardRank.Ace)
                };
                break;
            case "STRAIGHT_FLUSH":
                cards = new[]
                {
                    new Card(CardSuit.Spades, CardRank.Six),
                    new Card(CardSuit.Spades, CardRank.Seven),
                    new Card(CardSuit.Spades, CardRank.Eight),
                    new Card(CardSuit.Spades, CardRank.Nine),
                    new Card(CardSuit.Spades, CardRank.Ten)
                };
                break;


            case "FOUR_OF_A_KIND":
                cards = new[]
                {
                    new Card(CardSuit.Spades, CardRank.Three),
                    new Card(CardSuit.Hearts, CardRank.Three),
                    new Card(CardSuit.Diamonds, CardRank.Three),
                    new Card(CardSuit.Clubs, CardRank.Three),
                    new Card(CardSuit.Diamonds, CardRank.Queen)
                };
                break;
            case "FULL_HOUSE":
                cards = new[]
                {
                    new Card(CardSuit.Spades, CardRank.Nine),
                    new Card(CardSuit.Hearts, CardRank.Nine),
                    new Card(CardSuit.Diamonds, CardRank.Nine),

                    new Card(CardSuit.Spades, CardRank.Ace),
                    new Card(CardSuit.Hearts, CardRank.Ace)
                };
                break;
            case "FLUSH":
                cards = new[]
                {
                    new Card(CardSuit.Hearts, CardRank.Two),
                    new Card(CardSuit.Hearts, CardRank.Six),
                    new Card(CardSuit.Hearts, CardRank.Seven),
                    new Card(CardSuit.Hearts, CardRank.Jack),
                    new Card(CardSuit.Hearts, CardRank.Ace)
                };


                break;
            case "STRAIGHT":
                cards = new[]
                {
                    new Card(CardSuit.Clubs, CardRank.Seven),
                    new Card(CardSuit.Hearts, CardRank.Eight),
                    new Card(CardSuit.Diamonds, CardRank.Nine),
                    new Card(CardSuit.Clubs, CardRank.Ten),
                    new Card(CardSuit.Hearts, CardRank.Jack)
                };
                break;
            case "THREE_OF_A_KIND":
                cards = new[]
                {
                    new Card(CardSuit.Clubs, CardRank.Queen),
                    new Card(CardSuit.Hearts, CardRank.Queen),
                    new Card(CardSuit.Spades, CardRank.Queen),
                    new Card(CardSuit.Diamonds, CardRank.Three),
                    new Card(CardSuit.Clubs, CardRank.Nine)
                };
                break;
            case "TWO_PAIR":
                cards = new[]
                {
                    new Card(CardSuit.Spades, CardRank.Ace),
                    new Card(CardSuit.Hearts, CardRank.Ace),
                    new Card(CardSuit.Clubs, CardRank.Eight),
                    new Card(CardSuit.Hearts, CardRank.Eight),
                    new Card(CardSuit.Diamonds, CardRank.King)
                };
                break;
            case "JACKS_OR_BETTER":
                cards = new[]
                {
                    new Card(CardSuit.Hearts, CardRank.Jack),
                    new Card(CardSuit.Clubs, CardRank.Jack),
                    new Card(CardSuit.Hearts, CardRank.Five),
                    new Card(CardSuit.Clubs, CardRank.Nine),
                    new Card(CardSuit.Hearts, CardRank.King)
                };
                break;
            case "CUSTOM_DEBUG_HAND":
                // Uses cheatHand as it stands, so it has to be filled before this choice applies.
                cards = cheatHand;
                break;
        }
    }

    /// <summary>
    /// Flips whether Cheat and the forced-hand branch in Deal have any effect.
    /// </summary>
    private void OnToggleCheat()
    {
        allowCheats = !allowCheats;
    }
}
