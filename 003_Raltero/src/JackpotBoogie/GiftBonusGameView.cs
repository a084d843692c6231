/*
 * Runs a pick-a-gift bonus round whose outcome is fixed before the first pick. Play builds a game
 * through the injected factory and runs it to fill args.Results, then waits while the player opens
 * boxes. Each click is matched to the next precomputed GiftBox in order, not to the box that was
 * clicked. Prizes resolve at once, stars animate, and foul, DJ and balloon boxes hand off to a
 * child minigame view until it reports completion. TestForMinigameCompletion is the shared last
 * step of every pick: it advances the pick index, syncs winnings, and either re-enables picking or
 * ends the round, after which DisplayResults and CompleteGame run.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Spine.Unity;
using System.Collections;
using Raltero.Slots.Audio;
using Raltero.Slots.Bets;
using Raltero.Slots.Analytics;
using System; 

namespace JackpotBoogie
{
	public class GiftBonusGameView : ABonusGame
    {
        public Transform giftBoxViewsParent;
        public EasyFontTextMesh starCounterTxt;
        public EasyFontTextMesh totalWinningsTxt;
        public EasyFontTextMesh bigTokenDisplayTxt;
        /// <summary>
        /// Taken from this GameObject in Start; the winnings paths and Reset all drive this one
        /// counter.
        /// </summary>
        private CountUpNumbers _winningsCounter;

        private IAudioSources _audioSources;
        public DJBonusGameView djGamePrefab;
    	public BalloonGameView balloonGamePrefab;
    	public PartyFoulBonusGameView partyFoulPrefab;


        /// <summary>
        /// Filled in Start and sorted by GameObject name; it is used for showing, hiding, enabling
        /// and resetting the boxes, never for choosing what a box contains.
        /// </summary>
        private BonusGameItemView[] _giftBoxViews;
        private long _betAmount;
        private GiftGameResults _results;
        /// <summary>
        /// Set only when every GiftBox in _results has been consumed; Play polls it once per frame.
        /// </summary>
        private bool _minigameComplete;
        /// <summary>
        /// Index into _results.allGiftBoxes of the next outcome to reveal; only
        /// TestForMinigameCompletion advances it.
        /// </summary>
        private int _currGiftBox;
    	private BonusGameItemView _currGiftBoxView; 
        /// <summary>
        /// Doubles as the displayed star count and the index of the next stars object;
        /// Event_UpdateStarCount can move it by a signed amount.
        /// </summary>
        private int _currStarCount;
        /// <summary>
        /// Index of the next partySavers object, advanced once per FAKE_FOUL pick.
        /// </summary>
        private int _currPartySaver;

        /// <summary>
        /// Running winnings shown to the player: resynced to each box's currentTotal, raised by
        /// Event_UpdateWinnings, and passed to the star paytable at the end.
        /// </summary>
        private long prevWinnings;
        /// <summary>
        /// Reset does not clear this, so the star tooltip and fly-in play only for the first star
        /// this component ever shows.
        /// </summary>
        private bool _seenStarToolTip;
        private BonusGameView _bonusGameView;
        public GameObject resultsPanel;
        public Animator giftsAnimator;
    	public GameObject introPanel;
    	public StarPaytableView starPaytable;
    	public GameObject[] stars;
    	public GameObject[] partySavers;
    	public Transform splashAnchor;
    	public Transform starDestination;
    	public GameObject balloonGameLogo;
    	public GameObject djGameLogo;
    	public GameObject partyFoulLogo; 
        public GameObject backSplash;
    	public GameObject bigTokenDisplay; 
    	public GameObject starToolTip; 

    	public AudioClip openBoxSound;
    	public AudioClip numberStingerSound;
    	public AudioClip startStingerSound;
    	public AudioClip VODJSound;
    	public AudioClip VOBalloonSound;
    	public AudioClip partyFoulSound;
    	public AudioClip bonusRoundMusic;

    	private IBetModel _betsModel;
    	private GiftBonusGame.Factory _giftBonusGameFactory;

    	/// <summary>
    	/// The view subscribes to ShowStarPanel, UpdateWinnings and UpdateStarCount, and queues
    	/// SyncWinnings and SyncStarCount itself.
    	/// </summary>
    	public enum Events
    	{
    		ShowStarPanel = 1,
    		UpdateWinnings = 2,
    		UpdateStarCount = 3,
    		SyncWinnings = 4,
    		SyncStarCount = 5
    	}
        public override IEnumerator Play(BonusGameArgs args)
        {
            EventManagerTyped.Queue(CameraLocations.MinigameIntro);

    		_betAmount = args.Parameters.betAmount; 
    		GiftBonusGame game = _giftBonusGameFactory.Create();

    		// args.Results is read only after this coroutine ends, because the game fills it while
    		// it runs.
    		yield return StartCoroutine(game.Play(args));

    		_results = args.Results as GiftGameResults;
            _audioSources.AnimationDrivenSoundSecondaryMusic.PlayLoop(bonusRoundMusic);
    		starPaytable.Init(_betAmount); 

            // Lets a closed star panel send the camera back to the main pick screen.
            prevLocation = CameraLocations.Minigame;

    		// Waits until TestForMinigameCompletion marks the last box consumed.
    		while (!_minigameComplete)
    			yield return null;

            yield return StartCoroutine(DisplayResults());

            yield return StartCoroutine(CompleteGame());
        }
    	private const float LOGO_GROW_TIME = 1.5f; 
    	private const float LOGO_SPLASH_DELAY_TIME = .5f; 
    	private const float LOGO_SPLASH_FADE_TIME = 1f; 

        /// <summary>
        /// Called by Zenject with the services this view needs; Initialize relies on _bonusGamePM
        /// being set here.
        /// </summary>
        [Inject]
        public void Init(IAudioSources audioSources, IBonusGamePM bonusGamePM, IBonusGameExecutor bonusGameExecutor, IBetModel betModel, GiftBonusGame.Factory giftBonusGameFactory)
        {
            _audioSources = audioSources;
            _bonusGamePM = bonusGamePM;
            _betsModel = betModel; 
            _giftBonusGameFactory = giftBonusGameFactory; 
            _bonusGameExecutor = bonusGameExecutor; 
        }

        private IBonusGamePM _bonusGamePM;
        private IBonusGameExecutor _bonusGameExecutor; 

        [Inject]
        public void Initialize()
        {
            _bonusGamePM.OnStartBonusGame += OnStartBonusGame;
            
        }

        void OnStartBonusGame()
        {
            // The bet is taken from the current base bet at the moment the round starts, and Play
            // reads it from args.Parameters.betAmount.
            var bonusGameArgs = new BonusGameArgs(_betsModel.CurrentBaseBet, 0f);
            StartCoroutine(Play(bonusGameArgs));
        }
        /// <summary>
        /// Puts the view in its pre-round state: intro shown, results, token display and tooltip
        /// hidden, boxes collected and hidden until OnPlayButton.
        /// </summary>
        void Start()
        {
        	_bonusGameView = gameObject.GetComponent<BonusGameView>();
            if(resultsPanel != null)
                resultsPanel.SetActive(false);
    		if (introPanel != null)
    			introPanel.SetActive (true);
    		if (bigTokenDisplay != null)
    			bigTokenDisplay.SetActive (false);
    		if (starToolTip != null)
    			starToolTip.SetActive (false);
            _winningsCounter = gameObject.GetComponent<CountUpNumbers>();
            starCounterTxt.Text = "0";
            backSplash.SetActive(true);
            // Activating and then fading to zero alpha in zero time leaves the backsplash
            // transparent, ready for the later fade-ins.
            iTween.FadeTo(backSplash, iTween.Hash("alpha", 0f, "time", 0f, "oncomplete", "HideBacksplash"));
            var giftViewList = new List<BonusGameItemView>(giftBoxViewsParent.GetComponentsInChildren<BonusGameItemView>());
            // Ordering is by string comparison of names, so for example "Gift10" sorts before
            // "Gift2".
            giftViewList.Sort(delegate (BonusGameItemView item1, BonusGameItemView item2) {
                return item1.gameObject.name.CompareTo(item2.gameObject.name);
            });
    		_giftBoxViews = giftViewList.ToArray();
            HideClickables();
        }

        /// <summary>
        /// Nothing happens past the camera change unless introPanel is assigned.
        /// </summary>
        public void OnPlayButton()
        {
            EventManagerTyped.Queue(CameraLocations.Minigame);

            if (introPanel != null)
            {
                ShowClickables();
                introPanel.SetActive(false);
                StartCoroutine("IntroSequence");
            }
        }

        /// <summary>
        /// Waits 3 s for the gift animation before any handler is subscribed, so clicks during that
        /// time are not received. GiftSelected is later dropped per pick, and the other three
        /// handlers are dropped in Reset or DisplayResults.
        /// </summary>
        IEnumerator IntroSequence()
        {
            giftsAnimator.SetTrigger("ACTIVE");
            yield return new WaitForSeconds(3f);
            EventManagerTyped.Subscribe<BonusGameItemView.SelectedEvents, BonusGameItemView>(BonusGameItemView.SelectedEvents.GiftSelected, Event_GiftClicked);
            EventManagerTyped.Subscribe(Events.ShowStarPanel, Event_ShowStarPanel);
            EventManagerTyped.Subscribe<Events, long>(Events.UpdateWinnings, Event_UpdateWinnings);
            EventManagerTyped.Subscribe<Events, int>(Events.UpdateStarCount, Event_UpdateStarCount);
            EnableGiftViews(true);
        }

    	/// <summary>
    	/// Toggles the star paytable; closing returns the camera to prevLocation, which tracks
    	/// whichever minigame is currently running.
    	/// </summary>
    	public void Event_ShowStarPanel()
    	{
    		if (starPaytable.gameObject.activeInHierarchy == true) {
    			starPaytable.gameObject.SetActive (false);
    			EventManagerTyped.Queue (prevLocation);
    		} else {
    			starPaytable.gameObject.SetActive (true);
    			EventManagerTyped.Queue(CameraLocations.MinigameStarPrize);
    		}
    	}
        void EnableGiftViews(bool value)
        {
            for (int i = 0; i < _giftBoxViews.Length; i++)
            {
                _giftBoxViews[i].isReady = value;
            }
        }

        /// <summary>
        /// Blocks further picks by marking the view busy, unsubscribing and disabling every box
        /// until the current outcome resolves. The clicked view only supplies a position and text
        /// target, because the outcome always comes from _results.allGiftBoxes[_currGiftBox].
        /// </summary>
        void Event_GiftClicked(BonusGameItemView view)
        {
            _bonusGameView.busy = true;
            EventManagerTyped.Unsubscribe<BonusGameItemView.SelectedEvents, BonusGameItemView>(BonusGameItemView.SelectedEvents.GiftSelected, Event_GiftClicked);
            EnableGiftViews(false);
            _audioSources.AnimationDrivenSoundEffects.PlayOneShot(openBoxSound);
            var giftBoxView = view;
    		_currGiftBoxView = giftBoxView; 

            var giftBox = _results.allGiftBoxes[_currGiftBox];
            switch (giftBox.type)
            {
                // Prizes need no animation, so the pick resolves immediately.
                case GiftGameType.PRIZE:
                    TestForMinigameCompletion();
                    _audioSources.SoundEffects.PlayOneShot(numberStingerSound);
                    break;

                // The star is placed on the clicked box and the count is raised first, because
                // ShowStarGift reads the star at _currStarCount - 1.
                case GiftGameType.STAR:
    				stars [_currStarCount].gameObject.transform.position = giftBoxView.gameObject.transform.position;
    				stars [_currStarCount].SetActive (true);
    				_currStarCount++;
                    StartCoroutine(ShowStarGift());
                    break;

                // FAKE_FOUL and FOUL run the same party foul minigame; only FAKE_FOUL gets a party
                // saver marker in TestForMinigameCompletion.
                case GiftGameType.FAKE_FOUL:
    				StartCoroutine(PlayPartyFoulGame(giftBox));
                    break;
                case GiftGameType.DJ_BONUS:
                    StartCoroutine(PlayDJGame(giftBox));
                    break;
                    
                case GiftGameType.BALLOON_BONUS:
                    StartCoroutine(PlayBalloonGame(giftBox));
    				break;

                case GiftGameType.FOUL:
    				StartCoroutine(PlayPartyFoulGame(giftBox));
                    break;
            }
        }

        /// <summary>
        /// Every pick path ends here exactly once, so this is where the pick index advances and
        /// picking is re-armed.
        /// </summary>
        void TestForMinigameCompletion()
        {
    		//place party splash here
    		if (_results.allGiftBoxes[_currGiftBox].type == GiftGameType.FAKE_FOUL) {
    			partySavers [_currPartySaver].gameObject.transform.position = _currGiftBoxView.gameObject.transform.position;
    			partySavers [_currPartySaver].SetActive (true);
    			_currPartySaver++;
    		}
    		// STAR and FAKE_FOUL boxes keep their text; every other box shows its own payout.
    		if (_results.allGiftBoxes [_currGiftBox].type != GiftGameType.STAR && _results.allGiftBoxes [_currGiftBox].type != GiftGameType.FAKE_FOUL)
    			_currGiftBoxView.displayTxt.Text = StringUtils.FormatNumberString (_results.allGiftBoxes [_currGiftBox].payout, true, 3); 
            // The counter jumps to the precomputed cumulative total, replacing any amount added
            // through Event_UpdateWinnings during a minigame. prevWinnings is then resynced to it.
            _winningsCounter.UpdateField(_results.allGiftBoxes[_currGiftBox].currentTotal, true);
            EventManagerTyped.Queue(Events.SyncWinnings, _results.allGiftBoxes[_currGiftBox].currentTotal);
            prevWinnings = _results.allGiftBoxes[_currGiftBox].currentTotal; 
            _currGiftBox++;

    		// With 5 boxes, the fifth pick leaves _currGiftBox at 5 and ends the round; earlier
    		// picks resubscribe the click handler.
    		if (_currGiftBox >= _results.allGiftBoxes.Count) {
    			_minigameComplete = true;
                EnableGiftViews(false);
            } else {
                EnableGiftViews(true);
                EventManagerTyped.Subscribe<BonusGameItemView.SelectedEvents, BonusGameItemView>(BonusGameItemView.SelectedEvents.GiftSelected, Event_GiftClicked);
    		}
            // The busy flag cleared here is the one set when the box was clicked.
            _bonusGameView.busy = false;
        }

        void HideClickables()
        {
            for (var i = 0; i < _giftBoxViews.Length; i++)
            {
                _giftBoxViews[i].gameObject.SetActive(false);
            }
        }

        void ShowClickables()
        {
            for (var i = 0; i < _giftBoxViews.Length; i++)
            {
                _giftBoxViews[i].gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// For the first star only, the star flies to splashAnchor at four times its size, holds
        /// for 2 s, then moves and shrinks onto starDestination. After that it is moved out to
        /// (100,100) while its rotation is zeroed and put back on the box 0.1 s later. Later stars
        /// skip straight to updating the count.
        /// </summary>
        IEnumerator ShowStarGift()
        {
            _audioSources.SoundEffects.PlayOneShot(startStingerSound);

    		if (!_seenStarToolTip) {
                EnableGiftViews(false);
    			_seenStarToolTip = true;
    			starToolTip.SetActive (true);
                // Hides the tooltip after 5 s without holding up this coroutine.
                Invoke("RemoveToolTip", 5f);
                var star = stars [_currStarCount - 1];

                iTween.MoveTo(star, iTween.Hash("position", splashAnchor.position, "time", LOGO_GROW_TIME));
                iTween.ScaleTo(star, iTween.Hash("scale", new Vector3(4f, 4f, 1f), "time", LOGO_GROW_TIME));
                yield return new WaitForSeconds(2f); 
                iTween.MoveTo(star, iTween.Hash("position", starDestination.position, "time", LOGO_GROW_TIME));
                iTween.ScaleTo(star, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", LOGO_GROW_TIME));
                iTween.RotateTo(star, iTween.Hash("rotation", starDestination, "time", LOGO_GROW_TIME, "islocal", true));

                yield return new WaitForSeconds(1.6f);
                star.gameObject.transform.position = new Vector3(100.0f, 100.0f);
                iTween.RotateTo(star, iTween.Hash("rotation", new Vector3(0f, 0f, 0f), "time", 0f, "islocal", true));
    			yield return new WaitForSeconds (.1f); 
                star.gameObject.transform.position = _currGiftBoxView.gameObject.transform.position;

            }
            starCounterTxt.Text = _currStarCount.ToString ();
            EventManagerTyped.Queue(Events.SyncStarCount, _currStarCount);
    		TestForMinigameCompletion ();
    		yield return null;
        }

        void RemoveToolTip()
        {
            starToolTip.SetActive(false);
        }

    	/// <summary>
    	/// Shows the box payout in the large token display for 2 s with picking blocked, then
    	/// finishes the pick as usual.
    	/// </summary>
    	IEnumerator ShowTokenReward(GiftBox giftBox)
        {
            EventManagerTyped.Unsubscribe<BonusGameItemView.SelectedEvents, BonusGameItemView>(BonusGameItemView.SelectedEvents.GiftSelected, Event_GiftClicked);
            EnableGiftViews(false);
    		bigTokenDisplayTxt.Text = StringUtils.FormatNumberString (giftBox.payout, false, 6);
            bigTokenDisplay.SetActive(true);
            yield return new WaitForSeconds(2f); 
            bigTokenDisplay.SetActive(false);
            TestForMinigameCompletion();
        }
    	/// <summary>
    	/// Returns all pick state, counters, markers and panels to the pre-round layout and drops
    	/// the three Events subscriptions, so the next round can subscribe again cleanly.
    	/// </summary>
    	void Reset()
    	{
    		_minigameComplete = false; 
    		_currGiftBox = 0; 
    		_currStarCount = 0; 
    		_currPartySaver = 0;
            prevWinnings = 0;
            _bonusGameView.busy = false;
            _winningsCounter.Reset();
            EnableGiftViews(false);
    		EventManagerTyped.Queue(Events.SyncStarCount, 0);
            // Passed as 0L so the payload is a long, the same type TestForMinigameCompletion
            // sends.
            EventManagerTyped.Queue(Events.SyncWinnings, 0L);
    		starCounterTxt.Text = "0";
    		totalWinningsTxt.Text = ""; 
    		for (int i = 0; i < _giftBoxViews.Length; i++)
    		{
    			_giftBoxViews [i].Reset ();
    		}
    		for (int i = 0; i < stars.Length; i++) {
    			stars [i].SetActive (false); 
    		}
    		for (int i = 0; i < partySavers.Length; i++) {
    			partySavers [i].SetActive (false); 
    		}
    		starPaytable.Reset ();
            resultsPanel.SetActive(false);
    		introPanel.SetActive (true); 
            EventManagerTyped.Unsubscribe(Events.ShowStarPanel, Event_ShowStarPanel);
            EventManagerTyped.Unsubscribe<Events, long>(Events.UpdateWinnings, Event_UpdateWinnings);
            EventManagerTyped.Unsubscribe<Events, int>(Events.UpdateStarCount, Event_UpdateStarCount);
        }

    	/// <summary>
    	/// Camera target that Event_ShowStarPanel returns to; it is set to the running minigame's
    	/// location and restored to Minigame afterwards.
    	/// </summary>
    	CameraLocations prevLocation; 
    	/// <summary>
    	/// The logo grows from 0.2 scale on the clicked box to splashAnchor over LOGO_GROW_TIME.
    	/// The backsplash fades in over 1 s after a 0.5 s delay, and 1.4 s later the child game is
    	/// shown. The backsplash then snaps back to transparent, the child is polled to completion
    	/// and the pick is finished.
    	/// </summary>
    	IEnumerator PlayDJGame(GiftBox giftBox) {
    		prevLocation = CameraLocations.MinigameDJ;
    		djGameLogo.gameObject.transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);
    		djGameLogo.gameObject.transform.position = _currGiftBoxView.gameObject.transform.position;
    		_audioSources.SoundEffects.PlayOneShot (VODJSound);
    		djGameLogo.SetActive (true);
    		iTween.MoveTo (djGameLogo, iTween.Hash ("position", splashAnchor.position, "time", LOGO_GROW_TIME));
    		iTween.ScaleTo (djGameLogo, iTween.Hash ("scale", new Vector3 (1f, 1f, 1f), "time", LOGO_GROW_TIME));
    		yield return new WaitForSeconds (LOGO_GROW_TIME); 
    		backSplash.SetActive (true); 
    		iTween.FadeTo (backSplash, iTween.Hash ("alpha", 1f, "time", 1f, "delay", .5f)); 
    		yield return new WaitForSeconds (1.4f);
    		djGamePrefab.gameObject.SetActive (true);
            yield return StartCoroutine("CloseDialogs");
    		EventManagerTyped.Queue(CameraLocations.MinigameDJ);
    		djGamePrefab.Play (giftBox);
            djGameLogo.SetActive(false);
            iTween.FadeTo(backSplash, iTween.Hash("alpha", 0f, "time", 0f, "oncomplete", "HideBacksplash"));
    		// Polled each frame on the child's own completion flag.
    		while (!djGamePrefab.minigameComplete)
    		{
    			yield return null;
    		}
            yield return StartCoroutine("CloseDialogs");
            EventManagerTyped.Queue(CameraLocations.Minigame);
            prevLocation = CameraLocations.Minigame;
    		djGamePrefab.gameObject.SetActive (false);
            TestForMinigameCompletion ();
        }

    	/// <summary>
    	/// Follows the same sequence as PlayDJGame, using the balloon logo, voice clip, camera
    	/// location and child view.
    	/// </summary>
    	IEnumerator PlayBalloonGame(GiftBox giftBox) {
    		prevLocation = CameraLocations.MinigameBalloon;
    		balloonGameLogo.gameObject.transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);
    		balloonGameLogo.gameObject.transform.position = _currGiftBoxView.gameObject.transform.position;
    		_audioSources.SoundEffects.PlayOneShot (VOBalloonSound);
    		balloonGameLogo.SetActive (true);
    		iTween.MoveTo (balloonGameLogo, iTween.Hash ("position", splashAnchor.position, "time", LOGO_GROW_TIME));
    		iTween.ScaleTo (balloonGameLogo, iTween.Hash ("scale", new Vector3 (1f, 1f, 1f), "time", LOGO_GROW_TIME));
    		yield return new WaitForSeconds (LOGO_GROW_TIME); 
    		backSplash.SetActive (true); 
    		iTween.FadeTo (backSplash, iTween.Hash ("alpha", 1f, "time", 1f, "delay", .5f)); 
    		yield return new WaitForSeconds (1.4f);
    		balloonGamePrefab.gameObject.SetActive (true);
    		yield return StartCoroutine("CloseDialogs");
    		EventManagerTyped.Queue(CameraLocations.MinigameBalloon);
    		balloonGamePrefab.Play (giftBox);
    		balloonGameLogo.SetActive (false);
    		iTween.FadeTo (backSplash, iTween.Hash ("alpha", 0f, "time", 0f, "oncomplete", "HideBacksplash"));
    		while (!balloonGamePrefab.minigameComplete) {
    			yield return null;
    		}
    		yield return StartCoroutine("CloseDialogs");
    		EventManagerTyped.Queue(CameraLocations.Minigame);
    		prevLocation = CameraLocations.Minigame;
    		balloonGamePrefab.gameObject.SetActive (false);
    		TestForMinigameCompletion ();
        }

    	/// <summary>
    	/// Unlike the DJ and balloon sequences, the child is started before the star paytable is
    	/// closed, and it is deactivated before the final CloseDialogs.
    	/// </summary>
    	IEnumerator PlayPartyFoulGame(GiftBox giftBox) {
    		prevLocation = CameraLocations.MinigamePartyFoul;
    		partyFoulLogo.gameObject.transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);
    		partyFoulLogo.gameObject.transform.position = _currGiftBoxView.gameObject.transform.position;
    		_audioSources.SoundEffects.PlayOneShot (partyFoulSound);
    		partyFoulLogo.SetActive (true);
    		iTween.MoveTo (partyFoulLogo, iTween.Hash ("position", splashAnchor.position, "time", LOGO_GROW_TIME));
    		iTween.ScaleTo (partyFoulLogo, iTween.Hash ("scale", new Vector3 (1f, 1f, 1f), "time", LOGO_GROW_TIME));
    		yield return new WaitForSeconds (LOGO_GROW_TIME); 
    		backSplash.SetActive (true); 
    		iTween.FadeTo (backSplash, iTween.Hash ("alpha", 1f, "time", 1f, "delay", .5f)); 
    		yield return new WaitForSeconds (1.4f);
    		partyFoulPrefab.gameObject.SetActive (true);
    		partyFoulPrefab.Play (giftBox);
    		yield return StartCoroutine("CloseDialogs");
    		EventManagerTyped.Queue(CameraLocations.MinigamePartyFoul);
    		partyFoulLogo.SetActive (false);
    		iTween.FadeTo (backSplash, iTween.Hash ("alpha", 0f, "time", 0f, "oncomplete", "HideBacksplash"));
    		while (!partyFoulPrefab.minigameComplete) {
    			yield return null;
    		}
    		partyFoulPrefab.gameObject.SetActive (false);
    		yield return StartCoroutine("CloseDialogs"); 		
    		EventManagerTyped.Queue(CameraLocations.Minigame);
    		prevLocation = CameraLocations.Minigame;
    		TestForMinigameCompletion ();
        }
    	private void ShowBacksplash()
    	{
    		backSplash.SetActive (true); 
    	}
    	/// <summary>
    	/// Named as the iTween oncomplete callback after the zero-time fades.
    	/// </summary>
    	private void HideBacksplash()
    	{
    		backSplash.SetActive (false);
    	}
    	/// <summary>
    	/// Runs the star paytable only at 3 or more stars, then shows the fanfare. For a bet of 200
    	/// the increments are 1000, 10000, 20000 and 60000, and 7 stars give winLevel 2 while
    	/// exactly 12 give 4.
    	/// </summary>
    	IEnumerator DisplayResults()
        {
            _audioSources.AnimationDrivenSoundSecondaryMusic.Stop();
            if (_results.stars >= 3)
            {
                EventManagerTyped.Queue(CameraLocations.MinigameStarPrize);
                EventManagerTyped.Unsubscribe(Events.ShowStarPanel, Event_ShowStarPanel);
                starPaytable.gameObject.SetActive(true);
                yield return StartCoroutine(starPaytable.DisplayResults(_results.stars, prevWinnings));

                while (!starPaytable.displayFinished)
                    yield return null;
                starPaytable.gameObject.SetActive(false);
            }
            if (resultsPanel)
    		{
                resultsPanel.SetActive(true);
            }
    		long[] multipliers = new long[] {5, 50, 100, 300};
    		long[] betIncrements = new long[multipliers.Length]; 
    		for (int i = 0; i < multipliers.Length; i++) {
    			betIncrements [i] = multipliers [i] * _betAmount; 
    		}
    		int winLevel = 0; 
    		if (_results.stars == 12)
    			winLevel = 4; 
    		else if (_results.stars >= 9)
    			winLevel = 3; 
    		else if (_results.stars >= 6)
    			winLevel = 2; 
    		else if (_results.stars >= 3)
    			winLevel = 1; 
    		yield return StartCoroutine("CloseDialogs"); 
            EventManagerTyped.Queue(CameraLocations.MinigameFanfare);
            FanfareItem fanfareSplash = resultsPanel.GetComponent<FanfareItem>();
    		fanfareSplash.Display(0, _results.payout, _betAmount, betIncrements, winLevel);
            while (fanfareSplash.isActive)
            {
                yield return null;
            }
        }

    	/// <summary>
    	/// Hides the star paytable if it is open and yields one frame; callers start it by name.
    	/// </summary>
    	IEnumerator CloseDialogs()
    	{
    		if (starPaytable.gameObject.activeInHierarchy == true)
                starPaytable.gameObject.SetActive(false);
            yield return null; 
        }


    	/// <summary>
    	/// An increment that would push the total above _results.payout is dropped entirely, not
    	/// clamped: with a payout of 1000 and 900 shown, +200 is ignored.
    	/// </summary>
    	void Event_UpdateWinnings(long winAmount)
    	{
    		if (prevWinnings + winAmount <= _results.payout) {
                _winningsCounter.UpdateField(prevWinnings + winAmount, true);
                prevWinnings = prevWinnings + winAmount;
    		}
        }

    	/// <summary>
    	/// The signed modifier is applied even when the result is negative; only the text update is
    	/// skipped then.
    	/// </summary>
    	void Event_UpdateStarCount(int starModifier)
    	{
    		_currStarCount += starModifier;
    		if (_currStarCount >= 0) {
    			starCounterTxt.Text = _currStarCount.ToString (); 
    		}
        }

        /// <summary>
        /// Reset runs before the executor is notified, so the next round starts from cleared state.
        /// </summary>
        IEnumerator CompleteGame()
        {
            yield return StartCoroutine("CloseDialogs");
            EventManagerTyped.Queue(CameraLocations.Reels);
            Reset();
            _bonusGameExecutor.FireEventOnCompleteBonusGame();

            yield return null;
        }

    }
}
