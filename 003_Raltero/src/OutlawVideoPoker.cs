/*
 * Runs the main screen of a five-card draw video poker game with a double-or-nothing side game.
 * Unity lifecycle methods find the scene objects, fade the card backs in and then enable DEAL.
 * Each DEAL press calls Deal, which alternates between drawing a fresh hand and replacing the
 * unheld cards. The card animations run as a chain of Messenger events: "FlipNextCard",
 * "FlipBackComplete" and "ShrinkComplete" each move the sequence one step, and a shared index or
 * counter tracks how far it has got. Winnings go to the balance model and the balance service, and
 * balance changes come back as a count-up on the score text. In debug builds an OnGUI menu can
 * replace the drawn hand with a preset or custom one.
 */
using System.Collections;
using System.Globalization;
using Com.Casino.Games.OVP;
using Raltero;
using Raltero.Cards;
using Raltero.Common.Logger;
using Raltero.Modules.Games;
using Raltero.Services;
using Raltero.Services.AudioManager;
using Raltero.Services.CrashAnalytics;
using Raltero.Services.NetworkServices;
using Raltero.Services.ScreenManagerService;
using UnityEngine;
using Zenject;
using Raltero.Common.Messenger;

public class OutlawVideoPoker : MonoBehaviour
{
    [System.Serializable]
    public enum SoundName
    {
        None, BetClick, CardClick, DoubleGame, DoubleGameLoss, DoubleGameWin, FlipBack, FlipDone, FlipFront, IntroLoop, Lose, TokenIncrease, Win
    }

    /// <summary>
    /// Gives gameSounds a concrete serializable type that maps each SoundName to the clip that
    /// PlaySound and PlayMusic look up.
    /// </summary>
    [System.Serializable]
    public class EnumSoundClipDictionary : SerializableDictionary<SoundName, AudioClip>
    {
    }

    /// <summary>
    /// The five cards currently dealt; index i lines up with playingCards[i] and with the scene
    /// object "Card" + (i + 1).
    /// </summary>
    Card[] hand;
    /// <summary>
    /// True when the next DEAL press starts a new round, and false while holds are being chosen;
    /// Deal flips it together with secondDeal so the two are always opposite once a hand has been
    /// dealt.
    /// </summary>
    private bool firstDeal = true;
    /// <summary>
    /// Stays true until the second Deal call of the session; while it is set, cards flip face up
    /// straight away instead of flipping back first.
    /// </summary>
    private bool openingDeal = true;
    private bool allowCheats;
    /// <summary>
    /// True after the first deal of a round, while the player picks holds; the cheat menu in OnGUI
    /// only appears in this phase.
    /// </summary>
    private bool secondDeal;
    /// <summary>
    /// Set while a win or a double win is offering to double; HidePayout keeps the bet buttons
    /// disabled while it is true.
    /// </summary>
    private bool doubleGamePrompt;
    private bool isDoubleGame;
    private bool fadeIntroComplete;
    /// <summary>
    /// Set when a deal starts and cleared once the last card has flipped; it blocks hold taps and
    /// makes EnableDealButton do nothing.
    /// </summary>
    private bool disableCardSelection;
    /// <summary>
    /// Shared cursor for both the intro fade and the face-up flip chain; it runs from 0 to 5, and
    /// reaching 5 means every card is done.
    /// </summary>
    private int flipCardIndex;
    int maxBet = 5000000;
    /// <summary>
    /// Amount won by the last evaluated hand or double round; it is credited to the balance and is
    /// the stake passed to LaunchDouble.
    /// </summary>
    private int currentHandWinning;
    private bool showScore;
    GameObject dgGO;
    OvpPoker poker;
    OvpDoubleGame doubleGame;
    OvpMessageUI messageUI;
    OvpDoubleGameUI doubleGameUI;
    OvpPayoutUI payout;
    OvpPlayingCard[] playingCards;
    tk2dAnimatedSprite dealAnimation;
    tk2dTextMesh scoreText;
    tk2dTextMesh betText;
    OVPButton betPlusBtn;
    OVPButton betMinusBtn;
    tk2dSprite betCenterBtn;
    OVPButton dealBtn;
    /// <summary>
    /// Screen.height is read once, when the field initializer runs, so the button keeps that
    /// position if the screen size changes later.
    /// </summary>
    readonly Rect cheatMenuButtonRect = new Rect(5, Screen.height - 35, 100, 30);
    bool showCheatButtons;
    bool showCheatHandMenu = false;
    bool showCurrentMetrics;

    /// <summary>
    /// Name of the preset hand to apply at the next draw; an empty string means none is selected.
    /// </summary>
    private string selectedCheat;

    Card[] cheatHand;

    private IBalanceModel _balanceModel;
    private IBalanceService _balanceService;
    private IGameActivationService _gameActivationService;
    private IScreenModel _screenModel;
    private IInstantiator _instantiator;

    /// <summary>
    /// Pending cheat hand written by Cheat; the next second deal uses it instead of drawing and
    /// then sets it back to null.
    /// </summary>
    Card[] cards;
    /// <summary>
    /// Balance shown at the start of the round; AnimateWinnings counts up from this value and moves
    /// it forward as it goes.
    /// </summary>
    long oldBalance;
    /// <summary>
    /// Together with betAtMax, records that the bet already sat at a limit, so a warning appears
    /// only on a second press past that limit.
    /// </summary>
    bool betAtMin;
    bool betAtMax;
    /// <summary>
    /// Counts the "FlipBackComplete" events in one flip-back; shrinkCount does the same for
    /// "ShrinkComplete". Both reset to 0 when they reach 5.
    /// </summary>
    int flipCount;
    int shrinkCount;

    public AudioSource audioSource;
    public AudioSource musicSource;
    public EnumSoundClipDictionary gameSounds;

    /// <summary>
    /// Zenject calls this to inject the services; it stores them and sets up audio routing before
    /// Start uses them.
    /// </summary>
    [Inject]
    public void Init(IBalanceModel balanceModel, IBalanceService balanceService, IGameActivationService gameActivationService, IScreenModel screenModel, IInstantiator instantiator, IAudioManagerService audioManagerService)
    {
        _balanceModel = balanceModel;
        _balanceService = balanceService;
        _gameActivationService = gameActivationService;
        _screenModel = screenModel;
        _instantiator = instantiator;

        // An AudioSource on this GameObject is sent to the SFX mixer group and has its clip
        // removed, so it plays nothing unless it is given a clip later.
        var backgroundAudioSource = gameObject.GetComponent<AudioSource>();
        if (backgroundAudioSource != null)
        {
            backgroundAudioSource.outputAudioMixerGroup = audioManagerService.GetAudioMixerGroup(AudioChannels.SFXAudioGroup);
            backgroundAudioSource.clip = null;
        }

        // musicSource is created here if the inspector left it empty, so PlayMusic always has a
        // source that goes to the music mixer group.
        if (musicSource == null)
        {
            musicSource = gameObject.AddComponent<AudioSource>();
        }
        musicSource.outputAudioMixerGroup = audioManagerService.GetAudioMixerGroup(AudioChannels.MusicAudioGroup);

    }

    /// <summary>
    /// Must stay in step with Unsubscribe: every listener added here is removed in OnDestroy, so a
    /// destroyed instance is not left registered with the Messenger or the balance model.
    /// </summary>
    private void Subscribe()
    {
        Messenger.AddListener("LaunchDoubleGame", OnLaunchDoubleGame);
        Messenger.AddListener("FinishDoubleGame", OnFinishDoubleGame);
        Messenger.AddListener("FlipNextCard", OnFlipNextCard);
        Messenger.AddListener("ShrinkComplete", OnShrinkComplete);
        Messenger.AddListener("NoThanksSelected", OnNoThanksSelected);
        Messenger<string>.AddListener("OVPEvent", Cheat);
        Messenger.AddListener("ToggleCheat", OnToggleCheat);
        Messenger<string>.AddListener("OnShowPopup", OnShowPopup);
        _balanceModel.BalanceUpdated += HandleRalteroApplicationInstanceTokenBalanceChanged;
    }

    private void Unsubscribe()
    {
        Messenger.RemoveListener("LaunchDoubleGame", OnLaunchDoubleGame);
        Messenger.RemoveListener("FinishDoubleGame", OnFinishDoubleGame);
        Messenger.RemoveListener("FlipNextCard", OnFlipNextCard);
        Messenger.RemoveListener("ShrinkComplete", OnShrinkComplete);
        Messenger.RemoveListener("NoThanksSelected", OnNoThanksSelected);
        Messenger<string>.RemoveListener("OVPEvent", Cheat);
        Messenger.RemoveListener("ToggleCheat", OnToggleCheat);
        Messenger<string>.RemoveListener("OnShowPopup", OnShowPopup);
        _balanceModel.BalanceUpdated -= HandleRalteroApplicationInstanceTokenBalanceChanged;
    }

    /// <summary>
    /// Called directly at the end of Start; it begins the chained fade-in of the card backs and
    /// shows the starting prompt.
    /// </summary>
    void OnAudioLoaded()
    {
        FadeCardsIn();
        messageUI.SetInfoMessage("Tap the DEAL button to begin a new hand.");
    }

    private void OnToggleCheat()
    {
        allowCheats = !allowCheats;
    }

    /// <summary>
    /// Names the object "OVPMain" and registers the listeners before any Start method runs, so
    /// events raised during scene setup are not missed.
    /// </summary>
    void Awake()
    {
        gameObject.name = "OVPMain";
        Subscribe();
        PlayIntroAudio();
    }

    void Start()
    {
        // Cheats start enabled only in debug builds; the "ToggleCheat" message can flip this at
        // runtime.
        allowCheats = Debug.isDebugBuild;

        _gameActivationService.UpdateGameActivateState(GameActivationState.Loading);

        GameObject go = GameObject.Find("MiddleCentre");
        OVPCameraAnchor ovpCameraAnchor = null;
        if (go != null)
        {
            ovpCameraAnchor = go.GetComponent<OVPCameraAnchor>();
        }

        if (ovpCameraAnchor != null)
        {
            // Scales a 44.8-unit downward offset by screen height against a 768-pixel base: at 768
            // pixels it is -44.8, and at 1536 pixels it is -89.6.
            ovpCameraAnchor.offset.y = -(44.8f * (Screen.height / 768.0f));
        }

        poker = _instantiator.Instantiate<OvpPoker>();
        GameObject topBar = GameObject.Find("TopBar");
        GameObject balance = GameObject.Find("Balance");

        // The standalone balance display is used only when the scene has no "TopBar" object; when
        // it is used, its visibility follows showScore.
        if (balance != null)
        {
            if (topBar == null)
            {
                scoreText = balance.GetComponentInChildren<tk2dTextMesh>();
                if (scoreText != null)
                {
                    UpdateScoreText(_balanceModel.Balance);
                }

                balance.SetActive(showScore);
            }
            else
            {
                balance.SetActive(false);
            }

            // On non-tablet screens the balance display moves 150 units to the right of its scene
            // position.
            if (!_screenModel.IsTablet)
            {
                balance.transform.localPosition = new Vector3(balance.transform.localPosition.x + 150f, balance.transform.localPosition.y, balance.transform.localPosition.z);
            }
        }
        // Picks the starting bet. The balance is integer-divided by 100 and compared with
        // Ovp.BETS.
        long balAmount = _balanceModel.Balance / 100;

        int currBet = Ovp.BETS.Length - 1;
        // The loop runs downward and overwrites currBet, so the smallest i with balAmount <
        // BETS[i] wins and the result is i - 1. With bets {10, 100, 1000} and balAmount 500, i=2
        // gives 1, i=1 changes nothing, and the result is index 1. If every bet is affordable, it
        // stays at the last index.
        for (int i = Ovp.BETS.Length - 1; i > 0; i--)
        {
            if (balAmount < Ovp.BETS[i])
            {
                currBet = (i - 1);
            }
        }
        // Only an empty BETS array makes Length - 1 equal -1; the loop itself never sets a value
        // below 0.
        if (currBet < 0)
        {
            currBet = 0;
        }
        poker.betIdx = currBet;

        // set up our bet sprites and buttons
        betText = GameObject.Find("CurrentBet").GetComponent<tk2dTextMesh>();
        betText.text = poker.GetBet().ToString("#,#", CultureInfo.InvariantCulture);
        betText.Commit();

        messageUI = GameObject.Find("GameMessages").GetComponent<OvpMessageUI>();
        dgGO = GameObject.Find("DoubleGame");
        dgGO.SetActive(false);

        doubleGameUI = dgGO.GetComponent<OvpDoubleGameUI>();

        dealAnimation = GameObject.Find("StarAnimations").GetComponent<tk2dAnimatedSprite>();
        dealBtn = GameObject.Find("DealBtn").GetComponent<OVPButton>();

        payout = GameObject.Find("Payout").GetComponent<OvpPayoutUI>();
        betPlusBtn = GameObject.Find("BetPlus").GetComponent<OVPButton>();
        betMinusBtn = GameObject.Find("BetMinus").GetComponent<OVPButton>();
        betCenterBtn = GameObject.Find("BetCenter").GetComponent<tk2dSprite>();

        // get our Card holders
        playingCards = new OvpPlayingCard[5];
        // Card holders are found by the names Card1 to Card5; their order here sets the index that
        // Deal, SetCardData and ToggleCardHold all rely on.
        for (int i = 0; i < 5; i++)
        {
            // Set our card fronts
            OvpPlayingCard playingCard = GameObject.Find("Card" + (i + 1)).GetComponent<OvpPlayingCard>();
            playingCards[i] = playingCard;

            // Start our intro fade
            var cardFrontSprite = playingCard.transform.Find("FacedownCard").GetComponentInChildren<tk2dSprite>();
            Color c = cardFrontSprite.color;
            c.a = 0;
            cardFrontSprite.color = c;
        }

        // The card fade starts before the activation state reports Started, but it runs in
        // coroutines over the following frames.
        OnAudioLoaded();
        _gameActivationService.UpdateGameActivateState(GameActivationState.Started);
        // Multi-touch is switched on for this screen and switched off again in OnDestroy.
        Input.multiTouchEnabled = true;
    }

    private void OnDestroy()
    {
        this.Unsubscribe();
        Input.multiTouchEnabled = false;
    }
    
    /// <summary>
    /// Fades one card back per call. Each Fade coroutine calls this again when it finishes, so the
    /// cards appear one after another; after the fifth card the index returns to 0 and DEAL becomes
    /// available.
    /// </summary>
    void FadeCardsIn()
    {
        if (flipCardIndex < 5)
        {
            StartCoroutine(Fade(playingCards[flipCardIndex].transform.Find("FacedownCard").GetComponentInChildren<tk2dSprite>()));
        }
        else
        {
            fadeIntroComplete = true;
            
            flipCardIndex = 0;

            // Turn on the deal button
            EnableDealButton();
        }
    }

    /// <summary>
    /// Raises alpha by 0.1 every 0.025 seconds, so each card takes about ten steps, or roughly a
    /// quarter second, before it advances flipCardIndex and starts the next card.
    /// </summary>
    IEnumerator Fade(tk2dSprite s)
    {
        bool loop = true;
        while (loop)
        {
            var color = s.color;
            color.a += .1f;
            s.color = color;

            if (color.a >= 1)
            {
                loop = false;
                flipCardIndex++;
                FadeCardsIn();
            }
            yield return new WaitForSeconds(.025f);
        }
    }

    /// <summary>
    /// Debug-only cheat menu; it is hidden while a modal is open and drawn only during the hold
    /// phase, when secondDeal is true.
    /// </summary>
    void OnGUI()
    {
        if (!UnityEngine.Debug.isDebugBuild || _screenModel.ModalState) return;

        if (secondDeal)
        {
            if (!showCheatButtons)
            {
                if (GUI.Button(cheatMenuButtonRect, "Show Cheats"))
                {
                    showCheatButtons = true;
                }

                // While the menu is collapsed the selection is cleared every frame, so hiding the
                // menu cancels any preset that was picked.
                selectedCheat = "";
            }
            else
            {
                GUILayout.BeginVertical(GUILayout.MinHeight(Screen.height - 40));
                if (GUILayout.Button("CUSTOM", GUILayout.ExpandHeight(true)))
                {
                    showCheatHandMenu = !showCheatHandMenu;
                }
                if (GUILayout.Button("RoyalFlush", GUILayout.ExpandHeight(true)))
                {
                    selectedCheat = "ROYAL_FLUSH";
                }
                if (GUILayout.Button("StraightFlush", GUILayout.ExpandHeight(true)))
                {
                    selectedCheat = "STRAIGHT_FLUSH";
                }
                if (GUILayout.Button("FourOfAKind", GUILayout.ExpandHeight(true)))
                {
                    selectedCheat = "FOUR_OF_A_KIND";
                }
                if (GUILayout.Button("FullHouse", GUILayout.ExpandHeight(true)))
                {
                    selectedCheat = "FULL_HOUSE";
                }
                if (GUILayout.Button("Flush", GUILayout.ExpandHeight(true)))
                {
                    selectedCheat = "FLUSH";
                }
                if (GUILayout.Button("Straight", GUILayout.ExpandHeight(true)))
                {
                    selectedCheat = "STRAIGHT";
                }
                if (GUILayout.Button("ThreeOfAKind", GUILayout.ExpandHeight(true)))
                {
                    selectedCheat = "THREE_OF_A_KIND";
                }
                if (GUILayout.Button("TwoPair", GUILayout.ExpandHeight(true)))
                {
                    selectedCheat = "TWO_PAIR";
                }
                if (GUILayout.Button("JacksOrBetter", GUILayout.ExpandHeight(true)))
                {
                    selectedCheat = "JACKS_OR_BETTER";
                }
                if (GUILayout.Button("Metrics", GUILayout.ExpandHeight(true)))
                {
                    showCurrentMetrics = !showCurrentMetrics;
                }
                GUILayout.EndVertical();

                if (GUI.Button(cheatMenuButtonRect, "Hide Cheats"))
                {
                    showCheatButtons = false;
                    showCheatHandMenu = false;
                    showCurrentMetrics = false;
                }
            }

            if (showCheatHandMenu)
            {
                selectedCheat = "CUSTOM_DEBUG_HAND";
                // cheatHand is the same array as hand, so each rank or suit button also replaces
                // that card in hand; the edited cards are then used by Deal through Cheat.
                cheatHand = hand; //To use current some cards.

                GUI.BeginGroup(new Rect((Screen.width * 0.5f) - (Screen.width * 0.25f), (Screen.height * 0.75f) - 50, Screen.width * 0.5f, 100));
                GUI.Box(new Rect(0, 0, Screen.width * 0.5f, 90), "Custom Hand Selection");

                // Top row of buttons: each one advances that card's rank. The bottom row advances
                // its suit.
                if (GUI.Button(new Rect(Screen.width * 0.01f, 20, Screen.width * 0.085f, 30), cheatHand[0].Rank.ToString()))
                    cheatHand[0] = NextCardRank(cheatHand[0]);

                if (GUI.Button(new Rect(Screen.width * 0.11f, 20, Screen.width * 0.085f, 30), cheatHand[1].Rank.ToString()))
                    cheatHand[1] = NextCardRank(cheatHand[1]);

                if (GUI.Button(new Rect(Screen.width * 0.21f, 20, Screen.width * 0.085f, 30), cheatHand[2].Rank.ToString()))
                    cheatHand[2] = NextCardRank(cheatHand[2]);

                if (GUI.Button(new Rect(Screen.width * 0.31f, 20, Screen.width * 0.085f, 30), cheatHand[3].Rank.ToString()))
                    cheatHand[3] = NextCardRank(cheatHand[3]);

                if (GUI.Button(new Rect(Screen.width * 0.41f, 20, Screen.width * 0.085f, 30), cheatHand[4].Rank.ToString()))
                    cheatHand[4] = NextCardRank(cheatHand[4]);

                if (GUI.Button(new Rect(Screen.width * 0.01f, 55, Screen.width * 0.085f, 30), cheatHand[0].Suit.ToString()))
                    cheatHand[0] = NextCardSuit(cheatHand[0]);

                if (GUI.Button(new Rect(Screen.width * 0.11f, 55, Screen.width * 0.085f, 30), cheatHand[1].Suit.ToString()))
                    cheatHand[1] = NextCardSuit(cheatHand[1]);

                if (GUI.Button(new Rect(Screen.width * 0.21f, 55, Screen.width * 0.085f, 30), cheatHand[2].Suit.ToString()))
                    cheatHand[2] = NextCardSuit(cheatHand[2]);

                if (GUI.Button(new Rect(Screen.width * 0.31f, 55, Screen.width * 0.085f, 30), cheatHand[3].Suit.ToString()))
                    cheatHand[3] = NextCardSuit(cheatHand[3]);

                if (GUI.Button(new Rect(Screen.width * 0.41f, 55, Screen.width * 0.085f, 30), cheatHand[4].Suit.ToString()))
                    cheatHand[4] = NextCardSuit(cheatHand[4]);

                GUI.EndGroup();
            }
            else
            {
                // Closing the custom editor drops only the custom selection; a preset picked from
                // the list stays selected.
                if (selectedCheat == "CUSTOM_DEBUG_HAND") selectedCheat = "";
            }
        }
    }

    /// <summary>
    /// Steps the rank to the next CardRank value and wraps Ace back to Two, keeping the suit.
    /// </summary>
    Card NextCardRank(Card current)
    {
        if (current.Rank == CardRank.Ace) return new Card(current.Suit, CardRank.Two);
        return new Card(current.Suit, current.Rank + 1);
    }

    /// <summary>
    /// Steps the suit to the next CardSuit value and wraps Spades back to Clubs, keeping the rank.
    /// </summary>
    Card NextCardSuit(Card current)
    {
        if (current.Suit == CardSuit.Spades) return new Card(CardSuit.Clubs, current.Rank);
        return new Card(current.Suit + 1, current.Rank);
    }

    /// <summary>
    /// Does nothing unless cheats are allowed. A known name stores a fixed five-card hand in cards
    /// for the next draw, and an unknown name leaves cards as it was.
    /// </summary>
    void Cheat(string payoutType)
    {
        if (!allowCheats)
        {
            return;
        }

        switch (payoutType)
        {
            case ("ROYAL_FLUSH"):
                cards = new Card[]
                {
                    new Card(CardSuit.Hearts, CardRank.Ten),
                    new Card(CardSuit.Hearts, CardRank.Jack),
                    new Card(CardSuit.Hearts, CardRank.Queen),
                    new Card(CardSuit.Hearts, CardRank.King),
                    new Card(CardSuit.Hearts, CardRank.Ace)
                };
                break;
            case ("STRAIGHT_FLUSH"):
                cards = new Card[]
                {
                    new Card(CardSuit.Spades, CardRank.Six),
                    new Card(CardSuit.Spades, CardRank.Seven),
                    new Card(CardSuit.Spades, CardRank.Eight),
                    new Card(CardSuit.Spades, CardRank.Nine),
                    new Card(CardSuit.Spades, CardRank.Ten)
                };
                break;
            case ("FOUR_OF_A_KIND"):
                cards = new Card[]
                {
                    new Card(CardSuit.Spades, CardRank.Three),
                    new Card(CardSuit.Hearts, CardRank.Three),
                    new Card(CardSuit.Diamonds, CardRank.Three),
                    new Card(CardSuit.Clubs, CardRank.Three),
                    new Card(CardSuit.Diamonds, CardRank.Queen)
                };
                break;
            case ("FULL_HOUSE"):
                cards = new Card[]
                {
                    new Card(CardSuit.Spades, CardRank.Nine),
                    new Card(CardSuit.Hearts, CardRank.Nine),
                    new Card(CardSuit.Diamonds, CardRank.Nine),
                    new Card(CardSuit.Spades, CardRank.Ace),
                    new Card(CardSuit.Hearts, CardRank.Ace)
                };
                break;
            case ("FLUSH"):
                cards = new Card[]
                {
                    new Card(CardSuit.Hearts, CardRank.Two),
                    new Card(CardSuit.Hearts, CardRank.Six),
                    new Card(CardSuit.Hearts, CardRank.Seven),
                    new Card(CardSuit.Hearts, CardRank.Jack),
                    new Card(CardSuit.Hearts, CardRank.Ace)
                };
                break;
            case ("STRAIGHT"):
                cards = new Card[]
                {
                    new Card(CardSuit.Clubs, CardRank.Seven),
                    new Card(CardSuit.Hearts, CardRank.Eight),
                    new Card(CardSuit.Diamonds, CardRank.Nine),
                    new Card(CardSuit.Clubs, CardRank.Ten),
                    new Card(CardSuit.Hearts, CardRank.Jack)
                };
                break;
            case ("THREE_OF_A_KIND"):
                cards = new Card[]
                {
                    new Card(CardSuit.Clubs, CardRank.Queen),
                    new Card(CardSuit.Hearts, CardRank.Queen),
                    new Card(CardSuit.Spades, CardRank.Queen),
                    new Card(CardSuit.Diamonds, CardRank.Three),
                    new Card(CardSuit.Clubs, CardRank.Nine)
                };
                break;
            case ("TWO_PAIR"):
                cards = new Card[]
                {
                    new Card(CardSuit.Spades, CardRank.Ace),
                    new Card(CardSuit.Hearts, CardRank.Ace),
                    new Card(CardSuit.Clubs, CardRank.Eight),
                    new Card(CardSuit.Hearts, CardRank.Eight),
                    new Card(CardSuit.Diamonds, CardRank.King)
                };
                break;
            case ("JACKS_OR_BETTER"):
                cards = new Card[]
                {
                    new Card(CardSuit.Hearts, CardRank.Jack),
                    new Card(CardSuit.Clubs, CardRank.Jack),
                    new Card(CardSuit.Hearts, CardRank.Five),
                    new Card(CardSuit.Clubs, CardRank.Nine),
                    new Card(CardSuit.Hearts, CardRank.King)
                };
                break;
            case ("CUSTOM_DEBUG_HAND"):
                // Uses the array edited in the OnGUI custom menu.
                cards = cheatHand;
                break;

        }
    }

    /// <summary>
    /// Handles a DEAL press. On a new round it draws a fresh hand; on the hold phase it draws
    /// replacements or applies a pending cheat hand. It then flips the firstDeal and secondDeal
    /// pair and starts the card animation chain.
    /// </summary>
    void Deal()
    {
        if (firstDeal)
        {
            RalteroLog.BeginUserFlow(CrashAnalyticsFlow.DEAL);
        }
        doubleGamePrompt = false;
        // Stops the message UI's running animations and pending invokes so messages from the last
        // hand do not fire during the new one.
        messageUI.StopAllCoroutines();
        messageUI.CancelInvoke();

        if (firstDeal)
        {
            poker.RemoveBonusFirstDeal();
            hand = poker.FirstDeal();
        }
        else
        {
            // A cheat picked in the menu is turned into a hand here, only at the replacement draw,
            // and the selection and editor are then cleared.
            if (selectedCheat != "")
            {
                Cheat(selectedCheat);
                selectedCheat = "";
                showCheatHandMenu = false;
            }
            // The cheat hand is written into the poker hand and evaluated there, so the later
            // CheckWinning pays according to it.
            if (cards != null && allowCheats)
            {
                hand = cards;
                poker.getHand().SetCards(cards);
                poker.getHand().EvaluateHand();
                cards = null;
            }
            else
            {
                poker.RemoveBonusSecondDeal();
                hand = poker.SecondDeal();
            }
        }

        // The guards below return before any flags, buttons or card visuals change.
        if (hand == null)
        {
            RalteroLog.LogError("No Hand");
            return;
        }

        if (payout.isActive)
        {
            return;
        }

        if (!fadeIntroComplete)
        {
            return;
        }

        // Blocks holds and the deal button until OnFlippedLastCard runs.
        disableCardSelection = true;

        PlayFlip();
        // Halts this behaviour's running coroutines, such as a winnings count-up or a flip-back
        // pause, before the new sequence starts.
        StopAllCoroutines();
        dealAnimation.Stop();
        dealAnimation.spriteId = dealAnimation.GetSpriteIdByName("deal_stars0001");
        ToggleBetAlpha(false);
        ToggleDealAlpha(false);
        currentHandWinning = 0;
        flipCardIndex = 0;

        isDoubleGame = false;
        dgGO.SetActive(false);

        // openingDeal is cleared on the first replacement draw, so only the first hand of the
        // session skips the flip-back step.
        if (openingDeal && !firstDeal)
        {
            openingDeal = false;
        }

        // Must run before the flags change, because the card visuals receive the current firstDeal
        // and openingDeal values.
        SetCardData();

        // Replacement draw: the round ends, the next press starts a new round, and the hand is
        // scored for payment in OnFlippedLastCard.
        if (secondDeal)
        {
            firstDeal = true;
            secondDeal = false;

            currentHandWinning = poker.CheckWinning();
        }
        else
        {
            // New round: the current balance becomes the starting point for the winnings count-up,
            // and the hold markers are cleared.
            oldBalance = _balanceModel.Balance;

            messageUI.ClearMessages();
            firstDeal = false;
            secondDeal = true;
            ResetCards();
            UpdateScoreText(oldBalance);
        }

        // The first hand flips face up right away. Later deals first flip every card back, and the
        // flip-back sequence then flips them face up again.
        if (openingDeal)
        {
            OnFlipNextCard();
        }
        else
        {
            for (int i = 0; i < playingCards.Length; i++)
            {
                playingCards[i].GetComponent<Animation>().Stop();
            }

            FlipAllCardsBack();
        }
    }

    /// <summary>
    /// Raises the bet through poker. Reaching maxBet only records the limit; pressing again while
    /// already at the limit shows the warning. Any increase clears the minimum flag and its
    /// message.
    /// </summary>
    private void IncreaseBet()
    {
        PlayBetClick();
        poker.IncreaseBet();

        if (betAtMin)
        {
            messageUI.HideMinBetMsg();
        }
        betAtMin = false;

        if (poker.GetBet() == maxBet)
        {
            if (betAtMax)
            {
                messageUI.ShowLimitWarning();
            }
            betAtMax = true;
        }

        UpdateBetText();
    }

    /// <summary>
    /// Mirror of IncreaseBet: a bet of 10 counts as the minimum, and the message appears only on a
    /// second press at that value.
    /// </summary>
    void DecreaseBet()
    {
        PlayBetClick();
        poker.DecreaseBet();

        if (betAtMax)
        {
            messageUI.HideLimitWarningtMsg();
        }
        betAtMax = false;

        if (poker.GetBet() == 10)
        {
            if (betAtMin)
            {
                messageUI.ShowMinBetMsg();
            }
            betAtMin = true;
        }

        UpdateBetText();
    }

    void UpdateBetText()
    {
        int bet = poker.GetBet();
        betText.text = bet.ToString("#,#", CultureInfo.InvariantCulture);
        betText.Commit();
    }

    /// <summary>
    /// Formats the balance with group separators using invariant culture, so 1234567 shows as
    /// "1,234,567". It does nothing when there is no standalone score text.
    /// </summary>
    void UpdateScoreText(long score)
    {
        if (scoreText != null)
        {
            scoreText.text = string.Format(CultureInfo.InvariantCulture, "{0:n0}", score);
            scoreText.Commit();
        }
    }

    /// <summary>
    /// Inside this method oldBalance is the parameter, not the field. Before the first hand is
    /// dealt the new value is shown directly; later, an increase plays the count-up after one
    /// second, and a decrease or no change is shown directly.
    /// </summary>
    private void HandleRalteroApplicationInstanceTokenBalanceChanged(long oldBalance, long newBalance, BalanceType balanceType = BalanceType.token)
    {
        if (openingDeal && firstDeal)
        {
            UpdateScoreText(newBalance);
        }
        else
        {
            long change = newBalance - oldBalance;
            if (change > 0) //We're Increasing credits
            {
                StartCoroutine(AnimateWinnings((int)change, 1.0f));
            }
            else
            {
                UpdateScoreText(newBalance);
            }
        }
    }

    /// <summary>
    /// Handles "NoThanksSelected": it declines the double offer and gives back the bet and deal
    /// controls that stayed dimmed after the win.
    /// </summary>
    private void OnNoThanksSelected()
    {
        RalteroLog.LeaveBreadcrumbTrail("Declining double");
        poker.NoThanks();
        doubleGamePrompt = false;
        ToggleBetAlpha(true);
        ToggleDealAlpha(true);
    }

    void ResetCards()
    {
        for (int i = 0; i < playingCards.Length; i++)
        {
            OvpPlayingCard card = playingCards[i];
            card.Reset();
        }
    }

    /// <summary>
    /// Pushes hand[i] to each card visual; hand must hold at least as many cards as there are
    /// holders.
    /// </summary>
    void SetCardData()
    {
        for (int i = 0; i < playingCards.Length; i++)
        {
            OvpPlayingCard card = playingCards[i];
            card.ReflectSimCard(hand[i], false, firstDeal, openingDeal);
        }
    }

    /// <summary>
    /// Handles a tap on a card. Taps are ignored between rounds (unless a double game is running)
    /// and while cards are still flipping.
    /// </summary>
    void ToggleCardHold(GameObject sender)
    {
        if (firstDeal && !isDoubleGame)
        {
            return;
        }

        if (disableCardSelection)
        {
            return;
        }

        PlayCardHold();
        GameObject card = sender.transform.parent.gameObject;
        OvpPlayingCard playingCard = card.GetComponent<OvpPlayingCard>();
        // The 1-based index comes from the last character of the parent's name, so "Card3" gives
        // 3; this depends on the Card1 to Card5 naming.
        int index = int.Parse(card.name.Substring(card.name.Length - 1));

        if (isDoubleGame)
        {
            if (!doubleGameUI.gameOver && index != 1) // Can't hold the leftmost card; it's the one you're doubling off of
            {
                doubleGameUI.SetSelectedCard(playingCard, index);
                CheckDoubleGameState(index);
            }
        }
        else
        {
            // The visual hold and the hand's hold flag are toggled together so the replacement
            // draw keeps what the player sees marked.
            playingCard.ToggleHold();
            hand[index - 1].ToggleHold();
        }
    }

    /// <summary>
    /// Clears the hold flag on every card in hand and hides every object tagged "CardHold".
    /// </summary>
    void RemoveAllHolds()
    {
        foreach (Card c in hand)
        {
            c.Hold = false;
        }
        GameObject[] cardHolds = GameObject.FindGameObjectsWithTag("CardHold");
        foreach (GameObject hold in cardHolds)
        {
            hold.SetActive(false);
        }
    }

    /// <summary>
    /// Handles "FlipNextCard" and is also called directly to start the chain. Each call flips the
    /// next card, and the call after the fifth card resets the index and finishes the deal.
    /// </summary>
    void OnFlipNextCard()
    {
        if (flipCardIndex >= 5)
        {
            flipCardIndex = 0;
            OnFlippedLastCard();
        }
        else
        {
            int index = flipCardIndex;
            flipCardIndex++;
            playingCards[index].PlayFlipAnimation();
        }
    }

    /// <summary>
    /// Runs once all five cards are face up and unlocks selection. After the replacement draw it
    /// shows the result, credits any win and reports bonuses; after the first draw it only asks for
    /// holds.
    /// </summary>
    void OnFlippedLastCard()
    {
        disableCardSelection = false;

        // Bet controls come back only for a round that ended without a win; after a win they stay
        // dimmed until doubling is declined or ends.
        if (firstDeal && currentHandWinning == 0)
        {
            ToggleBetAlpha(true);
        }

        if (!secondDeal)
        {
            if (currentHandWinning > 0)
            {
                doubleGamePrompt = true;
                messageUI.ShowWinMessage(poker.getHand().WinningMsg, "Would you like to double your tokens?", currentHandWinning);
                // The win is added to the local balance model and also sent to the balance service
                // with the "outlawPoker" source tag.
                _balanceModel.AddToBalance(currentHandWinning, BalanceType.token);
                _balanceService.UpdateBalanceAsync(currentHandWinning, "outlawPoker", null, BalanceType.token);
            }
            else
            {
                messageUI.ShowLoseMessage(poker.getHand().WinningMsg, poker.GetBet());
            }

            if (poker.bonusAdded)
            {
                messageUI.ShowBonusTokenMessage();
            }
            if (poker.getHand().GetBonusAmount() > 0)
            {
                messageUI.ShowBonusTokensWon(poker.bonusWon);
            }
            RalteroLog.EndUserFlow(CrashAnalyticsFlow.DEAL);
        }
        else
        {
            messageUI.SetInfoMessage("Select which cards to hold then tap DEAL.");
        }

        ToggleDealAlpha(true);
    }

    /// <summary>
    /// Clears holds and flips every card face down. The "FlipBackComplete" listener is added here
    /// and removed once all five cards have reported back.
    /// </summary>
    void FlipAllCardsBack()
    {
        flipCardIndex = 0;

        for (int i = 0; i < playingCards.Length; i++)
        {
            playingCards[i].ClearHold();
        }
        
        Messenger.AddListener("FlipBackComplete", OnFlipBackComplete);
        for (int i = 0; i < playingCards.Length; i++)
        {
            playingCards[i].FlipCardBack();
        }

        messageUI.HideInfoMsg();
    }

    /// <summary>
    /// Counts flip-backs. At 5 it unregisters and either shrinks the cards for the double game or
    /// waits before flipping the new hand face up.
    /// </summary>
    void OnFlipBackComplete()
    {
        flipCount++;
        if (flipCount == 5)
        {
            flipCount = 0;
            Messenger.RemoveListener("FlipBackComplete", OnFlipBackComplete);
            if (isDoubleGame)
            {
                for (int i = 0; i < playingCards.Length; i++)
                {
                    playingCards[i].ShrinkCard();
                }
            }
            else
            {
                StartCoroutine(FlipBackPause());
            }
        }
    }

    /// <summary>
    /// A half-second pause keeps the cards face down before the face-up flip chain starts again
    /// from the first card.
    /// </summary>
    private IEnumerator FlipBackPause()
    {
        yield return new WaitForSeconds(.5f);

        // Reset and flip all cards back, then start the flipping process again
        StopAllCoroutines();
        OnFlipNextCard();
    }

    /// <summary>
    /// Counts "ShrinkComplete" events. Once all five cards have shrunk it deals the double-game
    /// cards and hands them to the double UI with the current stake.
    /// </summary>
    void OnShrinkComplete()
    {
        shrinkCount++;
        if (shrinkCount == 5)
        {
            shrinkCount = 0;
            Card[] cards = doubleGame.DealDouble();
            doubleGameUI.Launch(cards, currentHandWinning);
            messageUI.SetInfoMessage(doubleGame.getGameMsg());
        }
    }

    /// <summary>
    /// Counts the score text up from oldBalance to oldBalance + winnings in steps of 0.05 seconds.
    /// Wins over 50 use a step of winnings / 40; for example, 1000 uses a step of 25, which is 40
    /// steps. Smaller wins step by 1.
    /// </summary>
    IEnumerator AnimateWinnings(int winnings, float delay)
    {
        if (winnings <= 0)
        {
            yield break;
        }

        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }

        bool animate = true;
        long cap = oldBalance + winnings;

        while (animate)
        {
            int divisor = 1;
            if (winnings > 50)
            {
                divisor = winnings / 40;
            }

            // The field can end up to one step past cap, for example 101 with step 2 ends at +102,
            // so the final frame shows the model's balance instead of the counter.
            oldBalance += divisor;
            if (oldBalance < cap)
            {
                UpdateScoreText(oldBalance);
                PlayToken();
                yield return new WaitForSeconds(.05f);
            }
            else
            {
                long balance = _balanceModel.Balance;
                UpdateScoreText(balance);
                animate = false;
                // Ends this count-up and any other coroutine on this behaviour.
                StopAllCoroutines();
            }
        }
    }

    /// <summary>
    /// Handles "LaunchDoubleGame". The first launch starts a double game staked with the current
    /// winnings; a later launch continues that game. Both then flip the cards back, and because
    /// isDoubleGame is set, they shrink instead of flipping face up.
    /// </summary>
    private void OnLaunchDoubleGame()
    {
        RalteroLog.LeaveBreadcrumbTrail("");
        ToggleBetAlpha(false);
        ToggleDealAlpha(false);
        StopAllCoroutines();
        PlayDoubleGame();
        doubleGamePrompt = false;
        dgGO.SetActive(true);

        if (!isDoubleGame)
        {
            doubleGame = poker.LaunchDouble(currentHandWinning);
        }
        else
        {
            poker.continueDouble();
        }

        ResetCards();
        messageUI.ClearMessages();
        isDoubleGame = true;
        FlipAllCardsBack();
    }

    private void OnFinishDoubleGame()
    {
        poker.FinishDouble();
        RalteroLog.EndUserFlow(CrashAnalyticsFlow.DOUBLE);
    }

    /// <summary>
    /// Scores the card the player picked, using the 1-based index from ToggleCardHold.
    /// </summary>
    void CheckDoubleGameState(int selectedCard)
    {
        var result = doubleGame.CheckWinning(doubleGame.getCards()[selectedCard - 1]);

        switch (result)
        {
            // A win makes the new amount the stake for a further double and resets the count-up
            // base, because the double UI keeps the player in the double loop.
            case OvpDoubleGame.DoubleResult.Win:
                doubleGamePrompt = true;
                PlayDoubleGameWin();
                currentHandWinning = doubleGame.getWinningNum();
                messageUI.ShowWinMessage(doubleGame.getWinningMsg(), doubleGame.getGameMsg(), doubleGame.getWinningNum());
                oldBalance = _balanceModel.Balance;
                ToggleBetAlpha(false);
                break;
            case OvpDoubleGame.DoubleResult.Lose:
                doubleGamePrompt = false;
                PlayDoubleGameLose();
                messageUI.ShowLoseMessage(doubleGame.getWinningMsg(), currentHandWinning, true);
                messageUI.SetInfoMessage(doubleGame.getGameMsg());
                ToggleBetAlpha(true);
                break;
            case OvpDoubleGame.DoubleResult.Push:
                doubleGamePrompt = false;
                PlayDoubleGame();
                messageUI.ShowPushMessage(doubleGame.getWinningMsg(), doubleGame.getWinningNum(), true);
                messageUI.SetInfoMessage(doubleGame.getGameMsg());
                ToggleBetAlpha(true);
                break;
            case OvpDoubleGame.DoubleResult.Final:
                doubleGamePrompt = false;
                PlayDoubleGameWin();
                messageUI.SetFinalMessage(doubleGame.getGameMsg(), doubleGame.getWinningNum());
                currentHandWinning = doubleGame.getWinningNum();
                ToggleBetAlpha(true);
                break;
        }

        ToggleDealAlpha(true);
        OnFinishDoubleGame();
    }

    public void ShowPayoutScreen(object sender, System.EventArgs e)
    {
        ShowPayout();
    }

    /// <summary>
    /// Shows the payout table and disables every input under it; it does nothing if the table is
    /// already showing.
    /// </summary>
    public void ShowPayout()
    {
        if (!payout.isActive)
        {
            RalteroLog.LeaveBreadcrumbTrail("");
            DisableDealButton();
            betPlusBtn.enabled = false;
            betMinusBtn.enabled = false;
            payout.SlideIn();
            messageUI.DisableMessageButtons();

            for (int i = 0; i < playingCards.Length; i++)
            {
                playingCards[i].GetComponentInChildren<OvpCardButton>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Does nothing while a modal is open. The bet buttons return only between rounds when no
    /// double offer is open, and DEAL returns unless a double game is still in play.
    /// </summary>
    void HidePayout()
    {
        if (payout.isActive && !_screenModel.ModalState)
        {
            messageUI.EnableMessageButtons();
            for (int i = 0; i < playingCards.Length; i++)
            {
                playingCards[i].GetComponentInChildren<OvpCardButton>().enabled = true;
            }

            payout.SlideOut();

            if (!isDoubleGame || doubleGameUI.gameOver)
            {
                if (firstDeal && !doubleGamePrompt)
                {
                    betPlusBtn.enabled = true;
                    betMinusBtn.enabled = true;
                }

                EnableDealButton();
            }
        }
    }

    /// <summary>
    /// DEAL is enabled only when cards are not mid-animation and the payout table is hidden;
    /// otherwise the call does nothing.
    /// </summary>
    public void EnableDealButton()
    {
        if (!disableCardSelection && !payout.isActive)
        {
            dealBtn.enabled = true;
        }
    }

    public void DisableDealButton()
    {
        dealBtn.enabled = false;
    }

    /// <summary>
    /// Enables and shows the bet controls at full alpha, or disables them and dims them to half
    /// alpha. The text mesh needs Commit for its new color to show.
    /// </summary>
    void ToggleBetAlpha(bool showFull)
    {
        Color c;
        float alpha = 1.0f;

        if (showFull)
        {
            betPlusBtn.enabled = true;
            betMinusBtn.enabled = true;
            alpha = 1.0f;
        }
        else
        {
            betPlusBtn.enabled = false;
            betMinusBtn.enabled = false;
            alpha = 0.5f;
        }

        c = betMinusBtn.sprite.color;
        c.a = alpha;
        betMinusBtn.sprite.color = c;
        c = betPlusBtn.sprite.color;
        c.a = alpha;
        betPlusBtn.sprite.color = c;
        c = betCenterBtn.color;
        c.a = alpha;
        betCenterBtn.color = c;
        c = betText.color;
        c.a = alpha;
        betText.color = c;
        betText.Commit();
    }

    /// <summary>
    /// Same treatment for DEAL; stopping the star animation also resets it to its first frame. Full
    /// alpha does not guarantee the button is enabled, because EnableDealButton can still refuse.
    /// </summary>
    void ToggleDealAlpha(bool showFull)
    {
        Color c;
        float alpha = 1.0f;

        if (showFull)
        {
            EnableDealButton();
            alpha = 1.0f;
            dealAnimation.Play();
        }
        else
        {
            DisableDealButton();
            alpha = 0.5f;
            dealAnimation.Stop();
            dealAnimation.spriteId = dealAnimation.GetSpriteIdByName("deal_stars0001");
        }

        c = dealBtn.sprite.color;
        c.a = alpha;
        dealBtn.sprite.color = c;
    }

    /// <summary>
    /// Popup sounds apply only to the main game, because during a double game CheckDoubleGameState
    /// plays its own sounds. A push uses the lose sound.
    /// </summary>
    void OnShowPopup(string popupType)
    {
        if (isDoubleGame)
        {
            return;
        }

        switch (popupType)
        {
            case "PopupYouLose":
                PlayLose();
                break;
            case "PopupYouWin":
                PlayWin();
                break;
            case "PopupYouPush":
                PlayLose();
                break;
        }
    }

    public void PlaySound(SoundName soundName)
    {
        // Uses PlayOneShot, so overlapping effects on audioSource do not cut each other off.
        audioSource.PlayOneShot(this.gameSounds.dictionary[soundName]);
    }

    void PlayMusic(SoundName soundName)
    {
        // The intro loop clip is played once through PlayOneShot on the music source.
        musicSource.PlayOneShot(this.gameSounds.dictionary[soundName]);
    }

    public void PlayMainMusicAudio()
    {
        PlayMusic(SoundName.IntroLoop);
    }

    public void PlayIntroAudio()
    {
        PlayMusic(SoundName.IntroLoop);
    }

    public void PlayFlip()
    {
        PlaySound(SoundName.FlipFront);
    }
    
    public void PlayFlipComplete()
    {
        PlaySound(SoundName.FlipDone);
    }

    public void PlayCardHold()
    {
        PlaySound(SoundName.CardClick);
    }

    public void PlayWin()
    {
        PlaySound(SoundName.Win);
    }

    public void PlayLose()
    {
        PlaySound(SoundName.Lose);
    }

    public void PlayDoubleGame()
    {
        PlaySound(SoundName.DoubleGame);
    }

    public void PlayDoubleGameWin()
    {
        PlaySound(SoundName.DoubleGameWin);
    }

    public void PlayDoubleGameLose()
    {
        PlaySound(SoundName.DoubleGameLoss);
    }

    public void PlayBetClick()
    {
        PlaySound(SoundName.CardClick);
    }

    public void PlayToken()
    {
        PlaySound(SoundName.TokenIncrease);
    }
}
