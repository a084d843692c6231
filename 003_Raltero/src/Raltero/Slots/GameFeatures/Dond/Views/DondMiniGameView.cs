/*
 * Drives the visuals and sounds of a case-picking mini game. It spawns a case and a spotlight at
 * each fixed position, moves, flips, reveals and shrinks cases with curve-driven coroutines, and
 * fills in the banker-offer and final-result texts. Zenject calls Init, which hands this view to
 * the controller; the controller then calls the public methods, and each reports completion
 * through a callback rather than a return value. HUD and background screens are switched by
 * writing an integer animator parameter and waiting for an AnimationStateEvent whose PayLoad
 * equals the enum name. Revealed cases and their matching gold bars are queued so that
 * HideSelectedCases and SelectGoldBars can later handle them together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Animation;
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.Dond.Config;
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.Utils;
using TMPro;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Dond.Views
{
    /// <summary>
    /// Owns every per-game object it creates (cases, spotlights, final case). It destroys them in
    /// UninitialiseGame and creates them again in InitialiseGame, so InitialiseGame must run before
    /// the move, reveal, swap or spotlight methods.
    /// </summary>
    public class DondMiniGameView : MonoBehaviour
    {
        /// <summary>
        /// Each member's integer value is written to the HUD animator parameter, and its ToString
        /// name must match an AnimationStateEvent PayLoad. Reordering or inserting members
        /// therefore changes the numbers the animator transitions expect.
        /// </summary>
        public enum HudState
        {
            ChooseYourCase,
            ChooseCaseToOpen,
            BankerOfferNoDeal,
            BankerOfferIdle,
            BankerOfferDeal,
            CheckYourCase,
            OpenYourCase,
            FinalResult,
            SwitchOrKeep,
            ShowLastCase,
            CaseSelected,
            EmptyState
        }

        /// <summary>
        /// Integer values 0 to 3 are written to the Background animator parameter, and each name
        /// must also be a PayLoad in that animator, as with HudState.
        /// </summary>
        public enum BackgroundState
        {
            CasePickIdle,
            BankerIdle,
            OpenMyCase,
            SwitchOrKeep
        }

        /// <summary>
        /// Animator integer parameter names read by GetInteger and written by SetInteger in
        /// ShowHudState and ShowBackgroundState.
        /// </summary>
        private const string HUD = "HUD";
        private const string BACKGROUND = "Background";

        /// <summary>
        /// Slot i holds case number i + 1 and its spotlight. There must be at least as many slots
        /// as the config has multiplier values, or InitialiseGame indexes past the end.
        /// </summary>
        [SerializeField] private List<Transform> _suitCasePositions = new List<Transform>();
        /// <summary>
        /// Bar i is given multipliers[i]. RevealCase later finds a bar by matching its multiplier
        /// to a case's multiplier, not by position.
        /// </summary>
        [SerializeField] private List<GoldBarView> _barViews = new List<GoldBarView>();
        /// <summary>
        /// Keyed by case Number, which starts at 1. HideSelectedCases removes entries as cases
        /// disappear, so this holds only the cases still on the board.
        /// </summary>
        [SerializeField] private Dictionary<int, MiniGameCaseView> _caseViews = new Dictionary<int, MiniGameCaseView>();
        [SerializeField] private List<BonusSpotlightView> _spotLightViews = new List<BonusSpotlightView>();
        /// <summary>
        /// Indexed by the banker round passed as prevPhase to InitBankerOffer; each slot shows the
        /// offer made in that round.
        /// </summary>
        [SerializeField] private List<TMP_Text>            _bankerPreviousOffers = new List<TMP_Text>();

        [SerializeField] private MiniGameBarAnimator _barAnimator;

        [Tooltip("Requires an int parameter 'Background' set up as follows:\n" +
                 "If 'Background' is '0' transition to AnimationStateEvent with a PayLoad of 'CasePickIdle'\n" +
                 "If 'Background' is '1' transition to AnimationStateEvent with a PayLoad of 'BankerIdle'\n" +
                 "If 'Background' is '2' transition to AnimationStateEvent with a PayLoad of 'OpenMyCase'\n" +
                 "If 'Background' is '2' transition to AnimationStateEvent with a PayLoad of 'SwitchOrKeep'")]
        [SerializeField] private Animator _backgroundAnimator;

        [Tooltip("Requires an int parameter 'HUD' set up as follows:\n" +
                 "If 'HUD' is '0' transition to AnimationStateEvent with a PayLoad of 'ChooseYourCase'\n" +
                 "If 'HUD' is '1' transition to AnimationStateEvent with a PayLoad of 'ChooseCaseToOpen'\n" +
                 "If 'HUD' is '2' transition to AnimationStateEvent with a PayLoad of 'BankerOfferNoDeal'\n" +
                 "If 'HUD' is '3' transition to AnimationStateEvent with a PayLoad of 'BankerOfferIdle'\n" +
                 "If 'HUD' is '4' transition to AnimationStateEvent with a PayLoad of 'BankerOfferDeal'\n" +
                 "If 'HUD' is '5' transition to AnimationStateEvent with a PayLoad of 'CheckYourCase'\n" +
                 "If 'HUD' is '6' transition to AnimationStateEvent with a PayLoad of 'OpenYourCase'\n" +
                 "If 'HUD' is '7' transition to AnimationStateEvent with a PayLoad of 'FinalResult'\n" +
                 "If 'HUD' is '8' transition to AnimationStateEvent with a PayLoad of 'SwitchOrKeep'\n" +
                 "If 'HUD' is '9' transition to AnimationStateEvent with a PayLoad of 'ShowLastCase'\n" +
                 "If 'HUD' is '10' transition to AnimationStateEvent with a PayLoad of 'CaseSelected'\n" +
                 "If 'HUD' is '11' transition to AnimationStateEvent with a PayLoad of 'EmptyState'")]
        [SerializeField] private Animator             _HUDAnimator;

        [SerializeField] private Transform _myCasePosition;
        [SerializeField] private Transform _openCasePosition;

        [SerializeField] private TMP_Text _roundNumberText;
        [SerializeField] private TMP_Text _roundInfoText;
        [SerializeField] private TMP_Text _bankersOfferGoldBarMultiplierText;
        [SerializeField] private TMP_Text _bankersOfferSumMultiplierText;
        [SerializeField] private TMP_Text _bankersOfferSumLineBetText;
        [SerializeField] private TMP_Text _bankersOfferSumTotalBonusText;
        [SerializeField] private TMP_Text _bankersOfferNumCasesOnNoDealText;
        /// <summary>
        /// Starts at 100 and is reset to 100 per game. The first banker offer is compared against
        /// 100 to choose the crowd reaction, and PlayBankerOfferSound reads the latest offer from
        /// here.
        /// </summary>
        private long _previousBankerOffer = 100;

        [SerializeField] private TMP_Text _finalDealMadeText;
        [SerializeField] private TMP_Text _finalDealTopTotalText;
        [SerializeField] private TMP_Text _finalDealBonusText;
        [SerializeField] private TMP_Text _finalDealLineBetText;
        [SerializeField] private TMP_Text _finalDealBottomTotalText;
        [SerializeField] private Transform _finalMyCasePosition;
        /// <summary>
        /// Parent for the final case while it is moved to be revealed, used by
        /// MoveFinalCaseToRevealPosition.
        /// </summary>
        [SerializeField] public Transform _finalRevealPosition;
        /// <summary>
        /// Created by InitialiseGame and hidden until ShowFinalCase(true) or InitOptionToPeek; it
        /// is separate from the cases in _caseViews.
        /// </summary>
        private MiniGameCaseView _finalCase = null;
        public MiniGameCaseView FinalCase => _finalCase;

        [Header("Animation Curves")] [SerializeField]
        private AnimationCurve _textPopCurve;

        [SerializeField] private AnimationCurve _textRollCurve;
        [SerializeField] private AnimationCurve _hideCaseCurve;

        [Tooltip("Movement curve of the X and Y only when moving \"MyCase\" to selected position\n" +
                 "Y-axis should start at 0 and end at 1")]
        [SerializeField]
        private AnimationCurve _moveMyCaseToMyCasePositionXY;

        [Tooltip("Movement curve of the Z only when moving \"MyCase\" to selected position\n" +
                 "Y-axis should start at 0 and end at 1")]
        [SerializeField]
        private AnimationCurve _moveMyCaseToMyCasePositionZ;

        [Tooltip("Movement curve when moving a case to any position other than the \"My Case\" position\n" +
                 "Y-axis should start at 0 and end at 1")]
        [SerializeField]
        private AnimationCurve _moveCaseToCasePosition;

        [Tooltip("Rotation curve when moving a case to any position other than the \"My Case\" position\n" +
                 "Y-axis should start at 0 and end at 0; case is faces down when Y-axis is 1")]
        [SerializeField]
        private AnimationCurve _rotateCaseToCasePosition;

        [Header("Animation Settings")] [SerializeField] [Range(0f, 2f)]
        private float _textPopInterval = 0.8f;

        /// <summary>
        /// Used as the divisor when turning elapsed time into curve progress; the Range minimum of
        /// 0.1 keeps it above zero.
        /// </summary>
        [SerializeField] [Range(0.1f, 1f)] private float _caseMoveDuration = 0.1f;
        [SerializeField] [Range(0.1f, 4f)] private float _rollUpDuration   = 0.1f;

        /// <summary>
        /// Stagger between starting each case in QuickRevealCasesRoutine; zero or less starts them
        /// all in the same frame.
        /// </summary>
        [SerializeField] private float _delayBetweenOpeningEachCaseInQuickPick = 0.2f;

        [SerializeField] private CoinFormat _coinFormat;

        /// <summary>
        /// Filled by RevealCase and QuickRevealCasesRoutine, and drained by HideSelectedCases.
        /// </summary>
        private Queue<MiniGameCaseView> _casesToHide      = new Queue<MiniGameCaseView>();
        /// <summary>
        /// Filled alongside _casesToHide with the bar matching each revealed case, and drained by
        /// SelectGoldBars.
        /// </summary>
        private Queue<GoldBarView>      _barViewsToSelect = new Queue<GoldBarView>();

        private IAudioSources _audioSources;

        /// <summary>
        /// Starts as a no-op. StartFinalResultRollUp overwrites it, and it is set to null once
        /// invoked.
        /// </summary>
        private Action _onRollUpComplete = () => { };


        private DondConfig _config;
        /// <summary>
        /// Set by InitialiseGame so that only the first ShowBars of a game plays the bar-by-bar
        /// intro; FirstShowBarsRoutine clears it.
        /// </summary>
        private bool       _showBars;
        /// <summary>
        /// Each of these callback fields holds one pending callback, so a second request of the
        /// same kind before the first finishes replaces the earlier callback.
        /// </summary>
        private Action     _onShowHudStateComplete;
        private Action     _onShowBackgroundStateComplete;
        private Action     _onShowBarsComplete;
        private Action     _onHideBarsComplete;

        private Vector3   _myCaseOriginalLocalPosition;
        private Transform _myCaseOriginalParent;

        /// <summary>
        /// Chosen in InitBankerOffer and played by PlayCrowdReactionToOfferSound.
        /// </summary>
        private DondConfig.Rating _crowdReaction;

        private long _bonusAmount;
        private long _betAmount;
        private long _totalWinAmount;

        /// <summary>
        /// Set by StopFinalResultRollUp; StartFinalRollUp checks it to skip sounds and waits and
        /// jump to the final values.
        /// </summary>
        private bool   _quitRollup;
        private Action _onShowSpotLightsComplete;

        /// <summary>
        /// Zenject calls this injected method. It registers this view on the controller so the
        /// controller can drive it.
        /// </summary>
        [Inject]
        private void Init(DondMiniGameController dondMiniGameController, DondConfig config, IAudioSources audioSources)
        {
            dondMiniGameController.View = this;

            _audioSources = audioSources;

            _config = config;
        }

        /// <summary>
        /// Clears any previous game first, then builds one spotlight, one case and one bar setup
        /// per multiplier value. Example: with three multiplier values, cases 1, 2 and 3 go to
        /// slots 0, 1 and 2, and bars 0 to 2 get those three multipliers.
        /// </summary>
        public void InitialiseGame(int numCasesToOpen, int roundNumber)
        {
            UninitialiseGame();

            _showBars = true;

            List<int> multipliers = _config.MultiplerValues;
            for (int i = 0; i < multipliers.Count; i++)
            {
                BonusSpotlightView spotLight = _config.NewSpotlight;
                spotLight.transform.SetParent(_suitCasePositions[i]);
                spotLight.transform.localPosition = Vector3.zero;
                spotLight.transform.localScale    = Vector3.one;
                _spotLightViews.Add(spotLight);

                MiniGameCaseView caseView = _config.NewCase;
                // Case numbers are 1-based while slot and bar indices are 0-based. Because
                // UninitialiseGame has just emptied _caseViews, the Add below gets unique keys.
                caseView.Init(i + 1, -1);
                caseView.transform.SetParent(_suitCasePositions[i]);
                caseView.transform.localPosition = Vector3.zero;
                caseView.transform.localScale    = Vector3.one;
                _caseViews.Add(caseView.Number, caseView);
                caseView.SpotLight = spotLight;

                _barViews[i].Init(multipliers[i]);
            }

            // The final case waits hidden at the my-case final position until a peek or swap step
            // shows it.
            _finalCase = _config.NewFinalCase;
            _finalCase.transform.SetParent(_finalMyCasePosition);
            _finalCase.transform.localPosition = Vector3.zero;
            _finalCase.transform.localScale    = Vector3.one;
            _finalCase.gameObject.SetActive(false);

            // _casesToHide is cleared in UninitialiseGame, but this queue is cleared here, so bars
            // still queued from an earlier game are dropped.
            _barViewsToSelect.Clear();

            _roundNumberText.text = $"ROUND {roundNumber}";
            _roundInfoText.text   = $"{numCasesToOpen} CASES TO OPEN";
        }

        /// <summary>
        /// Destroys the cases still on the board and all spotlights, resets the offer history and
        /// the final-result texts, and destroys the final case. Cases already removed by
        /// HideSelectedCases were destroyed by their hide routine. Bar views are not destroyed;
        /// InitialiseGame re-initialises them.
        /// </summary>
        public void UninitialiseGame()
        {
            foreach (KeyValuePair<int, MiniGameCaseView> caseView in _caseViews)
            {
                Destroy(caseView.Value.gameObject);
            }

            _caseViews.Clear();

            foreach (BonusSpotlightView spotlight in _spotLightViews)
            {
                Destroy(spotlight.gameObject);
            }
            _spotLightViews.Clear();

            _casesToHide.Clear();

            _previousBankerOffer = 100;
            foreach (TMP_Text bankerOffer in _bankerPreviousOffers)
            {
                bankerOffer.text = "";
            }

            _finalDealMadeText.text        = "";
            _finalDealTopTotalText.text    = "";
            _finalDealBonusText.text       = "";
            _finalDealLineBetText.text     = "";
            _finalDealBottomTotalText.text = "";

            if (_finalCase != null)
            {
                Destroy(_finalCase.gameObject);
            }
        }

        /// <summary>
        /// Picks numCases distinct cases that are not Selected, or returns null if too few remain.
        /// Each pick is removed from the working list, so nothing repeats. Example: with 5
        /// candidates and numCases 2, the first index is drawn from 0–4 and the second from 0–3. A
        /// request for 0 returns an empty list.
        /// </summary>
        public List<MiniGameCaseView> GetRandomCases(int numCases)
        {
            List<MiniGameCaseView> notSelectedCases = _caseViews.Values.Where(caseView => !caseView.Selected).ToList();

            if (notSelectedCases.Count < numCases)
            {
                return null;
            }

            List<MiniGameCaseView> randomCases = new List<MiniGameCaseView>(numCases);
            while (randomCases.Count < numCases)
            {
                // The integer overload of UnityEngine.Random.Range excludes the maximum, so the
                // index always falls inside the list.
                int randomCaseIndex = UnityEngine.Random.Range(0, notSelectedCases.Count);
                randomCases.Add(notSelectedCases[randomCaseIndex]);
                notSelectedCases.RemoveAt(randomCaseIndex);
            }

            return randomCases;
        }

        /// <summary>
        /// Returns the single case that is not Selected among those still in _caseViews, and throws
        /// if the count is anything other than one. Cases removed by HideSelectedCases are not
        /// counted.
        /// </summary>
        public MiniGameCaseView GetFinalCase()
        {
            List<MiniGameCaseView> notSelectedCases = _caseViews.Values.ToList();

            notSelectedCases = notSelectedCases.Where(caseView => !caseView.Selected).ToList();

            if (notSelectedCases.Count != 1)
            {
                throw new Exception("GetFinalCase is being called but number of cases left is " +
                                    notSelectedCases.Count);
            }

            return notSelectedCases[0];
        }

        public void ShowFinalCase(bool show)
        {
            _finalCase.gameObject.SetActive(show);
        }

        /// <summary>
        /// If the HUD parameter already equals the requested state, onComplete runs at once, inside
        /// this call. Otherwise the callback is stored and OnShowHudStateComplete is subscribed to
        /// every AnimationStateEvent with the matching PayLoad before the parameter changes, so the
        /// entry is not missed. If no behaviour matches, it throws before touching the animator.
        /// </summary>
        public void ShowHudState(HudState hudState, Action onComplete)
        {
            if (_HUDAnimator.GetInteger(HUD) != (int) hudState)
            {
                bool  foundState    = false;
                string stateToFind   = hudState.ToString();
                _onShowHudStateComplete = onComplete;

                foreach (AnimationStateEvent state in _HUDAnimator.GetBehaviours<AnimationStateEvent>())
                {
                    if (state.PayLoad == stateToFind)
                    {
                        foundState           =  true;
                        state.StateEnter += OnShowHudStateComplete;
                    }
                }

                if (!foundState)
                {
                    throw new Exception(_HUDAnimator.name + " animator is missing an AnimationStateEvent with a pay-load of " +
                                        stateToFind);
                }

                _HUDAnimator.SetInteger(HUD, (int) hudState);
            }
            else
            {
                onComplete?.Invoke();
            }
        }

        /// <summary>
        /// Unsubscribes from all behaviours with the entered PayLoad, so each request fires only
        /// once, then runs the stored callback.
        /// </summary>
        private void OnShowHudStateComplete(AnimationStateEvent state)
        {
            foreach (AnimationStateEvent animationState in _HUDAnimator.GetBehaviours<AnimationStateEvent>())
            {
                if (animationState.PayLoad == state.PayLoad)
                {
                    animationState.StateEnter -= OnShowHudStateComplete;
                }
            }


            _onShowHudStateComplete?.Invoke();
        }

        /// <summary>
        /// Works the same way as ShowHudState, using the Background parameter and the background
        /// animator: it returns at once if already there, and otherwise subscribes, writes the
        /// parameter, and throws if no PayLoad matches.
        /// </summary>
        public void ShowBackgroundState(BackgroundState backgroundState, Action onComplete)
        {
            if (_backgroundAnimator.GetInteger(BACKGROUND) != (int) backgroundState)
            {
                bool  foundState    = false;
                string stateToFind   = backgroundState.ToString();
                _onShowBackgroundStateComplete = onComplete;

                foreach (AnimationStateEvent state in _backgroundAnimator.GetBehaviours<AnimationStateEvent>())
                {
                    if (state.PayLoad == stateToFind)
                    {
                        foundState           =  true;
                        state.StateEnter += OnShowBackgroundStateComplete;
                    }
                }

                if (!foundState)
                {
                    throw new Exception(_backgroundAnimator.name + " animator is missing an AnimationStateEvent with a pay-load of " +
                                        stateToFind);
                }

                _backgroundAnimator.SetInteger(BACKGROUND, (int) backgroundState);
            }
            else
            {
                onComplete?.Invoke();
            }
        }

        /// <summary>
        /// Unsubscribes every matching behaviour before invoking the callback, so a later entry
        /// into the same state does not call it again.
        /// </summary>
        private void OnShowBackgroundStateComplete(AnimationStateEvent state)
        {
            foreach (AnimationStateEvent animationState in _backgroundAnimator.GetBehaviours<AnimationStateEvent>())
            {
                if (animationState.PayLoad == state.PayLoad)
                {
                    animationState.StateEnter -= OnShowBackgroundStateComplete;
                }
            }


            _onShowBackgroundStateComplete?.Invoke();
        }

        /// <summary>
        /// The bar animator shows the bar panel first; OnShowBarsComplete then decides whether the
        /// individual bars also play their intro.
        /// </summary>
        public void ShowBars(Action onComplete)
        {
            _onShowBarsComplete = onComplete;
            _barAnimator.Show(true, OnShowBarsComplete);
        }

        /// <summary>
        /// On the first show after InitialiseGame the callback is deferred until the intro routine
        /// ends; on later shows it runs as soon as the panel animation completes.
        /// </summary>
        private void OnShowBarsComplete()
        {
            if (_showBars)
            {
                StartCoroutine(FirstShowBarsRoutine());
            }
            else
            {
                _onShowBarsComplete?.Invoke();
                _onShowBarsComplete = null;
            }
        }

        /// <summary>
        /// Clears _showBars before anything else so later ShowBars calls skip the intro. Bars are
        /// revealed in pairs, bar j alongside bar j + Count/2, stepping from each half's last bar
        /// to its first every 0.1 s. Example with 10 bars: pairs (4,9), (3,8), (2,7), (1,6), (0,5).
        /// A counter that starts at the full bar count is decremented by each Show callback, and
        /// the routine waits for it to reach zero.
        /// </summary>
        private IEnumerator FirstShowBarsRoutine()
        {
            _showBars = false;

            AudioClip clip = _config.MiniGameBarIntroSound();
            if (clip)
            {
                _audioSources.SoundEffects.PlayOneShot(clip);
            }

            int numBarsToExit   = _barViews.Count;
            int numBarsToReveal = _barViews.Count / 2;
            for (int i = numBarsToReveal; i > 0; i--)
            {
                _barViews[i - 1].Show(a => { numBarsToExit--; });
                _barViews[i + numBarsToReveal - 1].Show(a => { numBarsToExit--; });
                yield return new WaitForSeconds(0.1f);
            }

            yield return new WaitWhile(() => numBarsToExit > 0);

            _onShowBarsComplete?.Invoke();
            _onShowBarsComplete = null;
        }

        /// <summary>
        /// Callback is kept until the bar animator finishes hiding, then cleared in
        /// OnHideBarsComplete.
        /// </summary>
        public void HideBars(Action onComplete)
        {
            _onHideBarsComplete = onComplete;
            _barAnimator.Show(false, OnHideBarsComplete);
        }

        private void OnHideBarsComplete()
        {
            _onHideBarsComplete?.Invoke();
            _onHideBarsComplete = null;
        }

        /// <summary>
        /// Dequeues every bar queued by the reveal methods and selects it. Only the last bar's
        /// Select callback runs onComplete; earlier bars get a no-op, so onComplete waits on the
        /// last bar only. With an empty queue, onComplete runs immediately.
        /// </summary>
        public void SelectGoldBars(Action onComplete)
        {
            if (_barViewsToSelect.Count > 0)
            {
                while (_barViewsToSelect.Count > 1)
                {
                    _barViewsToSelect.Dequeue().Select(a => { });
                }

                _barViewsToSelect.Dequeue().Select(a => { onComplete(); });
            }
            else
            {
                onComplete();
            }
        }

        /// <summary>
        /// Only updates the round texts. Unlike InitSelectCases, it always uses the plural wording.
        /// </summary>
        public void InitSelectMyCase(int numCasesToOpen, int roundNumber)
        {
            _roundNumberText.text = $"ROUND {roundNumber}";
            _roundInfoText.text   = $"{numCasesToOpen} CASES TO OPEN";
        }

        /// <summary>
        /// Starts the move as a coroutine and returns at once; completion arrives through
        /// onComplete with the same case.
        /// </summary>
        public void MoveToMyCaseSelectedPosition(MiniGameCaseView miniGameCaseView, Action<MiniGameCaseView> onComplete)
        {
            StartCoroutine(MoveToMyCaseSelectedPositionRoutine(miniGameCaseView, onComplete));
        }

        /// <summary>
        /// Reparenting keeps the world position, so the case's local position becomes its offset
        /// from the target, and lerping that offset to zero lands it on the slot. XY and Z follow
        /// separate curves, which lets the case travel in an arc. Clamping the timer to the
        /// duration means the last frame evaluates both curves at exactly 1.
        /// </summary>
        private IEnumerator MoveToMyCaseSelectedPositionRoutine(MiniGameCaseView miniGameCaseView,
                                                                Action<MiniGameCaseView> onComplete)
        {
            float   timer   = 0f;

            miniGameCaseView.transform.SetParent(_myCasePosition);
            Vector3 startPos = miniGameCaseView.transform.localPosition;
            Vector3 endPos   = Vector3.zero;
            while (timer < _caseMoveDuration)
            {
                timer = Mathf.Min(timer + Time.deltaTime, _caseMoveDuration);

                // The Vector3 arguments convert to Vector2 and drop z, which the next call handles
                // separately. LerpUnclamped lets curve values outside 0–1 overshoot the path.
                Vector2 posXY = Vector2.LerpUnclamped(startPos,
                                                      endPos,
                                                      _moveMyCaseToMyCasePositionXY.Evaluate(timer / _caseMoveDuration));
                float posZ = Mathf.LerpUnclamped(startPos.z,
                                                 endPos.z,
                                                 _moveMyCaseToMyCasePositionZ.Evaluate(timer / _caseMoveDuration));

                miniGameCaseView.transform.localPosition = new Vector3(posXY.x, posXY.y, posZ);

                yield return null;
            }

            onComplete?.Invoke(miniGameCaseView);
        }

        /// <summary>
        /// Switches to singular wording when exactly one case is to be opened.
        /// </summary>
        public void InitSelectCases(int numCasesToOpen, int roundNumber)
        {
            _roundNumberText.text = $"ROUND {roundNumber}";

            if (numCasesToOpen == 1)
            {
                _roundInfoText.text = "1 CASE TO OPEN";
            }
            else
            {
                _roundInfoText.text = $"{numCasesToOpen} CASES TO OPEN";
            }
        }

        /// <summary>
        /// Sets the round text to name the case before the move starts, so the label changes even
        /// while the case is still travelling.
        /// </summary>
        public void MoveCase(MiniGameCaseView miniGameCaseView, Action<MiniGameCaseView> onComplete)
        {
            _roundInfoText.text = $"OPENING CASE {miniGameCaseView.Number}";
            StartCoroutine(MoveCaseRoutine(miniGameCaseView, onComplete));
        }

        /// <summary>
        /// Moves the case in local space to the open position while blending its world rotation
        /// toward face-up along Vector3.up. Per the tooltip, the rotation curve ends at 0, so the
        /// case flips toward that target mid-move and finishes back at its starting rotation.
        /// </summary>
        private IEnumerator MoveCaseRoutine(MiniGameCaseView miniGameCaseView, Action<MiniGameCaseView> onComplete)
        {
            float timer = 0f;

            miniGameCaseView.transform.SetParent(_openCasePosition);
            Vector3 startPos    = miniGameCaseView.transform.localPosition;
            Vector3 endPos      = Vector3.zero;
            Quaternion startRot = miniGameCaseView.transform.rotation;
            Quaternion endRot   = Quaternion.LookRotation(Vector3.up);
            while (timer < _caseMoveDuration)
            {
                timer = Mathf.Min(timer + Time.deltaTime, _caseMoveDuration);

                float move = _moveCaseToCasePosition.Evaluate(timer / _caseMoveDuration);
                miniGameCaseView.transform.localPosition = Vector3.LerpUnclamped(startPos, endPos, move);

                float rotate = _rotateCaseToCasePosition.Evaluate(timer / _caseMoveDuration);
                miniGameCaseView.transform.rotation = Quaternion.LerpUnclamped(startRot, endRot, rotate);

                yield return null;
            }

            onComplete?.Invoke(miniGameCaseView);
        }

        /// <summary>
        /// Same motion as the other overload, but into a caller-supplied parent;
        /// MoveFinalCaseToRevealPosition uses it with _finalRevealPosition.
        /// </summary>
        private IEnumerator MoveCaseRoutine(MiniGameCaseView miniGameCaseView, Transform revealPosition, Action<MiniGameCaseView> onComplete)
        {
            float timer = 0f;

            miniGameCaseView.transform.SetParent(revealPosition);
            Vector3 startPos    = miniGameCaseView.transform.localPosition;
            Vector3 endPos      = Vector3.zero;
            Quaternion startRot = miniGameCaseView.transform.rotation;
            Quaternion endRot   = Quaternion.LookRotation(Vector3.up);
            while (timer < _caseMoveDuration)
            {
                timer = Mathf.Min(timer + Time.deltaTime, _caseMoveDuration);

                float move = _moveCaseToCasePosition.Evaluate(timer / _caseMoveDuration);
                miniGameCaseView.transform.localPosition = Vector3.LerpUnclamped(startPos, endPos, move);

                float rotate = _rotateCaseToCasePosition.Evaluate(timer / _caseMoveDuration);
                miniGameCaseView.transform.rotation = Quaternion.LerpUnclamped(startRot, endRot, rotate);

                yield return null;
            }

            onComplete?.Invoke(miniGameCaseView);
        }

        /// <summary>
        /// Queues the bar whose multiplier equals the case's multiplier, and the case itself, for
        /// the later SelectGoldBars and HideSelectedCases calls. LINQ First throws if no bar has
        /// that multiplier.
        /// </summary>
        public void RevealCase(MiniGameCaseView caseView, Action<MiniGameCaseView> onComplete)
        {
            _barViewsToSelect.Enqueue(_barViews.First(bar => bar.Multiplier == caseView.Multiplier));

            _casesToHide.Enqueue(caseView);
            caseView.RandomizeReveal();
            caseView.Reveal(onComplete);
        }

        /// <summary>
        /// Unlike RevealCase, it queues nothing, so the final case is neither hidden nor linked to
        /// a gold bar.
        /// </summary>
        public void RevealFinalCase(MiniGameCaseView caseView, Action<MiniGameCaseView> onComplete)
        {
            caseView.Reveal(onComplete);
        }

        /// <summary>
        /// The list is revealed by a coroutine; onComplete runs only after every case has finished
        /// its spotlight, reveal and spotlight-off sequence.
        /// </summary>
        public void QuickRevealCases(List<MiniGameCaseView> miniGameCaseViews, Action onComplete)
        {
            StartCoroutine(QuickRevealCasesRoutine(miniGameCaseViews, onComplete));
        }

        /// <summary>
        /// Each case gets its own coroutine, started at staggered times, and a shared counter
        /// tracks how many are still running. Example: 3 cases with a 0.2 s delay start at 0, 0.2
        /// and 0.4 s, and onComplete fires after the slowest finishes. An empty list completes
        /// without revealing anything.
        /// </summary>
        private IEnumerator QuickRevealCasesRoutine(List<MiniGameCaseView> miniGameCaseViews, Action onComplete)
        {
            int numCases = miniGameCaseViews.Count;

            foreach (MiniGameCaseView caseView in miniGameCaseViews)
            {
                // Bars and cases are queued here, the same way RevealCase queues them, so the
                // later hide and bar-select steps treat quick picks like manual picks.
                _barViewsToSelect.Enqueue(_barViews.First(bar => bar.Multiplier == caseView.Multiplier));

                _casesToHide.Enqueue(caseView);
                StartCoroutine(QuickRevealCase(caseView, () => { numCases--; }));

                if (_delayBetweenOpeningEachCaseInQuickPick > 0)
                {
                    yield return new WaitForSeconds(_delayBetweenOpeningEachCaseInQuickPick);
                }
            }

            yield return new WaitWhile(() => numCases > 0);

            onComplete?.Invoke();
        }

        /// <summary>
        /// Runs three steps strictly one after another — spotlight on, reveal, spotlight off — each
        /// waiting on a flag cleared by that step's callback.
        /// </summary>
        private IEnumerator QuickRevealCase(MiniGameCaseView caseView, Action onComplete)
        {
            bool wait = true;
            caseView.SpotLight.TurnOnSpotlight(() => { wait = false; });
            yield return new WaitWhile(() => wait);

            wait = true;
            caseView.Reveal(a => { wait = false; });
            yield return new WaitWhile(() => wait);

            wait = true;
            caseView.SpotLight.TurnOffSpotlight(() => { wait = false; });
            yield return new WaitWhile(() => wait);

            onComplete();
        }

        /// <summary>
        /// Drains the whole queue. Remove returns false for a case already taken off the board, so
        /// a case queued twice is shrunk and destroyed only once. Removal happens at once, so
        /// GetRandomCases and GetFinalCase stop seeing the case before its shrink animation ends.
        /// </summary>
        public void HideSelectedCases()
        {
            while (_casesToHide.Count > 0)
            {
                MiniGameCaseView caseView = _casesToHide.Dequeue();
                if (_caseViews.Remove(caseView.Number))
                {
                    StartCoroutine(HideSelectedCaseRoutine(caseView, () =>
                    {
                        // The case object is destroyed only after its scale reaches the curve's
                        // end. Its spotlight stays in _spotLightViews until UninitialiseGame.
                        Destroy(caseView.gameObject);
                    }));
                }
            }
        }

        /// <summary>
        /// Scales the case from its current size toward zero over a fixed 0.5 s, shaped by
        /// _hideCaseCurve.
        /// </summary>
        private IEnumerator HideSelectedCaseRoutine(MiniGameCaseView caseView, Action onComplete)
        {
            Vector3 from     = caseView.transform.localScale;
            Vector3 to       = Vector3.zero;
            float   timer    = 0f;
            float   duration = 0.5f;
            while (timer < duration)
            {
                timer = Mathf.Min(timer + Time.deltaTime, duration);
                caseView.transform.localScale = Vector3.LerpUnclamped(from, to, _hideCaseCurve.Evaluate(timer / duration));

                yield return null;
            }

            onComplete();
        }

        /// <summary>
        /// Writes the previous offer into the history slot for prevPhase before the stored offer is
        /// replaced; -1 or an out-of-range index skips this. Then it fills the current offer texts,
        /// where the total is offer times bet, e.g. 25 × 4 = 100.
        /// </summary>
        public void InitBankerOffer(long currentOffer, int betMultiplier, int numCasesNextRound, int prevPhase)
        {
            if (prevPhase > -1 && prevPhase < _bankerPreviousOffers.Count)
            {
                _bankerPreviousOffers[prevPhase].text = $"{_previousBankerOffer}x";
            }

            _bankersOfferGoldBarMultiplierText.text = $"{currentOffer} x";
            _bankersOfferSumMultiplierText.text     = currentOffer.ToString();
            _bankersOfferSumLineBetText.text        = FormattingTools.FormatCoins(betMultiplier, _coinFormat);
            _bankersOfferSumTotalBonusText.text     = FormattingTools.FormatCoins(currentOffer * betMultiplier, _coinFormat);

            // Zero or fewer cases next round means the switch step comes next rather than another
            // opening round.
            if (numCasesNextRound <= 0)
            {
                _bankersOfferNumCasesOnNoDealText.text = "IF NO DEAL, YOU CAN SWITCH CASES";
            }
            else if (numCasesNextRound == 1)
            {
                _bankersOfferNumCasesOnNoDealText.text = "IF NO DEAL, YOU WILL HAVE 1 CASE TO OPEN";
            }
            else
            {
                _bankersOfferNumCasesOnNoDealText.text = $"IF NO DEAL, YOU WILL HAVE {numCasesNextRound} CASES TO OPEN";
            }

            // An offer above the previous one picks BAD and anything else picks GOOD. Example:
            // previous 100, offer 80 gives GOOD; offer 120 gives BAD.
            _crowdReaction = currentOffer > _previousBankerOffer ? DondConfig.Rating.BAD : DondConfig.Rating.GOOD;
            _previousBankerOffer = currentOffer;
        }

        public void PlayBankerOfferSound()
        {
            // After InitBankerOffer this field holds the current offer, so the sound is chosen by
            // the latest offer; a missing clip plays nothing.
            AudioClip clip = _config.BankerOfferFlip((int) _previousBankerOffer);
            if (clip)
            {
                _audioSources.SoundEffects.PlayOneShot(clip);
            }
        }

        public void PlayCrowdReactionToOfferSound()
        {
            AudioClip clip = _config.CrowdReaction(_crowdReaction);
            if (clip)
            {
                _audioSources.SoundEffects.PlayOneShot(clip);
            }
        }

        /// <summary>
        /// Plays the GOOD reaction regardless of the last offer comparison.
        /// </summary>
        public void PlayNoDealCrowdReactionSound()
        {
            AudioClip clip = _config.CrowdReaction(DondConfig.Rating.GOOD);
            if (clip)
            {
                _audioSources.SoundEffects.PlayOneShot(clip);
            }
        }

        public void InitOptionToSwap()
        {
        }

        /// <summary>
        /// With swap true, the final case is placed at the world position of the one remaining
        /// unselected case, and GetFinalCase throws unless exactly one remains. With swap false, it
        /// returns to the my-case slot.
        /// </summary>
        public void SetSwapPosition(bool swap)
        {
            _finalCase.transform.position = swap ?
                GetFinalCase().transform.position : _finalMyCasePosition.position;
        }

        public void MoveFinalCaseToRevealPosition(MiniGameCaseView miniGameCaseView, Action<MiniGameCaseView> onComplete)
        {
            StartCoroutine(MoveCaseRoutine(miniGameCaseView, _finalRevealPosition, onComplete));
        }

        /// <summary>
        /// Resets the final case to its own slot before showing it, undoing any earlier
        /// SetSwapPosition(true).
        /// </summary>
        public void InitOptionToPeek()
        {
            _finalCase.transform.position = _finalMyCasePosition.position;
            ShowFinalCase(true);
        }

        /// <summary>
        /// Stores the values that StartFinalRollUp animates later. Example: offer 50 and bet 2 give
        /// a total of 100, shown at once in the top total.
        /// </summary>
        public void InitFinalResult(long currentOffer, int betMultiplier)
        {
            _bonusAmount = currentOffer;
            _betAmount   = betMultiplier;
            _totalWinAmount = _bonusAmount * betMultiplier;

            _finalDealMadeText.text     = $"{_bonusAmount.ToString()}x";
            _finalDealTopTotalText.text = FormattingTools.FormatCoins(_totalWinAmount, _coinFormat);
        }

        /// <summary>
        /// Clears any earlier stop request and replaces the completion callback; call
        /// InitFinalResult first so the amounts are set.
        /// </summary>
        public void StartFinalResultRollUp(Action onComplete)
        {
            _quitRollup = false;
            _onRollUpComplete = onComplete;
            StartCoroutine(StartFinalRollUp());
        }

        /// <summary>
        /// The roll-up still finishes and invokes its callback, but without further sounds or
        /// waits. A WaitForSeconds already in progress runs out before the stop takes effect.
        /// </summary>
        public void StopFinalResultRollUp()
        {
            _quitRollup = true;
        }

        /// <summary>
        /// Three stages run in order: the bonus multiplier pops in, the line bet pops in, then the
        /// bottom total counts up from zero. Each stage sets its text, starts at curve(0), plays a
        /// sound and waits a frame, animates, snaps to curve(1), then pauses for _textPopInterval.
        /// Once stopped, the stages skip their sounds and waits and jump straight to their final
        /// values.
        /// </summary>
        private IEnumerator StartFinalRollUp()
        {
            float timer            = 0f;
            float popDuration      = 0.2f;

            _finalDealBonusText.text = _bonusAmount.ToString();
            _finalDealBonusText.transform.localScale = Vector3.one * _textPopCurve.Evaluate(0f);
            if (!_quitRollup)
            {
                DOND_SFX sfx = _config.PlayLineWinSFX();
                if (sfx != null)
                {
                    _audioSources.SoundEffects.PlayOneShot(sfx.Audio, sfx.Volume);
                }
                yield return null;
            }

            // The pop lasts a fixed 0.2 s and scales the text uniformly by _textPopCurve.
            while (timer < popDuration && !_quitRollup)
            {
                timer = Mathf.Min(timer + Time.deltaTime, popDuration);
                _finalDealBonusText.transform.localScale = Vector3.one * _textPopCurve.Evaluate(timer / popDuration);
                yield return null;
            }

            // Snapping to the curve's end keeps the final scale correct even when the loop was
            // skipped by a stop.
            _finalDealBonusText.transform.localScale = Vector3.one * _textPopCurve.Evaluate(1f);
            if (!_quitRollup)
            {
                yield return new WaitForSeconds(_textPopInterval);
            }

            timer = 0f;

            _finalDealLineBetText.text = FormattingTools.FormatCoins(_betAmount, _coinFormat);
            _finalDealLineBetText.transform.localScale = Vector3.one * _textPopCurve.Evaluate(0f);
            if (!_quitRollup)
            {
                DOND_SFX sfx = _config.PlayLineWinSFX();
                if (sfx != null)
                {
                    _audioSources.SoundEffects.PlayOneShot(sfx.Audio, sfx.Volume);
                }
                yield return null;
            }

            while (timer < popDuration && !_quitRollup)
            {
                timer = Mathf.Min(timer + Time.deltaTime, popDuration);
                _finalDealLineBetText.transform.localScale = Vector3.one * _textPopCurve.Evaluate(timer / popDuration);
                yield return null;
            }

            _finalDealLineBetText.transform.localScale = Vector3.one * _textPopCurve.Evaluate(1f);
            if (!_quitRollup)
            {
                yield return new WaitForSeconds(_textPopInterval);
            }

            timer = 0f;
            _finalDealBottomTotalText.text = FormattingTools.FormatCoins(0L, _coinFormat);
            _finalDealBottomTotalText.transform.localScale = Vector3.one * _textRollCurve.Evaluate(0f);
            if (!_quitRollup)
            {
                DOND_SFX sfx = _config.BalanceRollUpSFX();
                if (sfx != null)
                {
                    _audioSources.SoundEffects.PlayOneShot(sfx.Audio, sfx.Volume);
                }
                yield return null;
            }

            // The count is interpolated in float, e.g. total 100 over 2 s shows 25 at 0.5 s; large
            // totals can lose precision mid-roll.
            while (timer < _rollUpDuration && !_quitRollup)
            {
                timer = Mathf.Min(timer + Time.deltaTime, _rollUpDuration);
                _finalDealBottomTotalText.text = FormattingTools.FormatCoins((long)Mathf.Lerp(0f, _totalWinAmount, timer / _rollUpDuration), _coinFormat);
                _finalDealBottomTotalText.transform.localScale = Vector3.one * _textRollCurve.Evaluate(timer / _rollUpDuration);
                yield return null;
            }

            // Writes the exact long total afterwards, so the float interpolation never leaves a
            // rounded final figure.
            _finalDealBottomTotalText.text = FormattingTools.FormatCoins(_totalWinAmount, _coinFormat);
            _finalDealBottomTotalText.transform.localScale = Vector3.one * _textRollCurve.Evaluate(1f);

            // Set to null after running so one start produces only one callback.
            _onRollUpComplete?.Invoke();
            _onRollUpComplete = null;
        }

        public void ShowSpotlightSequence(Action onComplete, float delay)
        {
            _onShowSpotLightsComplete = onComplete;
            StartCoroutine(SpotLightSequence(delay));
        }

        /// <summary>
        /// Turns each spotlight on 0.1 s after the previous one, and each stays on for delay
        /// seconds. Only the last is awaited, since it starts latest with the same delay. Example:
        /// 4 spotlights with delay 1 turn off between 1.0 and 1.3 s, then onComplete fires. At
        /// least one spotlight must exist, or the last index is -1.
        /// </summary>
        private IEnumerator SpotLightSequence(float delay)
        {
            for (int i = 0; i < _spotLightViews.Count - 1; i++)
            {
                StartCoroutine(ShowHideSpotlight(_spotLightViews[i], delay));
                yield return new WaitForSeconds(0.1f);
            }

            yield return StartCoroutine(ShowHideSpotlight(_spotLightViews[_spotLightViews.Count - 1], delay));

            _onShowSpotLightsComplete?.Invoke();
        }

        /// <summary>
        /// Turn-on and turn-off callbacks are ignored; the delay is counted from the moment the
        /// turn-on is requested.
        /// </summary>
        private IEnumerator ShowHideSpotlight(BonusSpotlightView spotLight, float delay)
        {
            spotLight.TurnOnSpotlight(() => { });
            yield return new WaitForSeconds(delay);
            spotLight.TurnOffSpotlight(() => { });
        }
    }
}
