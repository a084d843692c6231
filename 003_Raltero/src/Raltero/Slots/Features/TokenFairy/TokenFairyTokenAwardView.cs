/*
 * Unity view for the chest token award. It shows and hides its view object, fires Animator
 * triggers for the entry, win-size, fake-out and exit animations, and turns callbacks from the
 * animator's state behaviours into one CurrentViewSequenceComplete event for a presenter.
 * ShowAwardToken must come first each time, because it resets the running totals, drops every
 * existing completion subscriber and hooks the state behaviours. Before a win animation, a caller
 * sets a pending amount with SetTokenAwardMeterTextValue, and that win state's exit adds it to a
 * running total shown in the reward text. The meter-drop state's exit ends the sequence: it resets
 * the totals, clears the text and hides the view.
 */
using Raltero.Slots.Animation;
using Raltero.Slots.Sound;
using Raltero.Slots.Utils;
using System;
using TMPro;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Features.TokenFairy
{
    public class TokenFairyTokenAwardView : MonoBehaviour, ITokenFairyTokenAwardView, IDisposable
    {
        /// <summary>
        /// Raised with null sender and args when a tracked animation state finishes; it is private,
        /// so subscribers come only through AddEventHandler.
        /// </summary>
        event EventHandler CurrentViewSequenceComplete;

        private ITokenFairyTokenAwardPresenter _tokenFairyTokenAwardPresenter;

        [SerializeField] private GameObject _viewGameObject;
        [SerializeField] private TextMeshProUGUI _BonusPoint;
        private Animator _animator;
        [SerializeField] private TextMeshProUGUI _rewardPoint;
        [SerializeField] private CoinFormat _coinFormat;

        private TokenFairyTokenAwardIdleAnimEvent _idleAnimEvent;
        private TokenFairyTokenAwardMeterDropAnimEvent _meterDropAnimEvent;
        private TokenFairyTokenAwardSimpleWinOneAnimEvent _simpleWinOneAnimEvent;
        private TokenFairyTokenAwardSimpleWinTwoAnimEvent _simpleWinTwoAnimEvent;
        private TokenFairyAwardFakeOutAnimEvent _fakeOutAnimEvent;
        private TokenFairyTokenAwardMidWinAnimEvent _midWinAnimEvent;
        private TokenFairyTokenAwardBigWinAnimEvent _bigWinAnimEvent;
        /// <summary>
        /// Running total of every win amount applied since ShowAwardToken, displayed in
        /// _rewardPoint.
        /// </summary>
        private long _totalSequenceAmout;
        /// <summary>
        /// Pending amount for the next win animation; UpdateMeterValue consumes it and sets it back
        /// to 0.
        /// </summary>
        private long _currentSequenceWinAmount;
        private DiContainer _container;

        /// <summary>
        /// Caches the Animator from _viewGameObject on first use and throws NullReferenceException
        /// if the serialized view object is not assigned.
        /// </summary>
        private Animator GetAnimator()
        {
            if (null == _viewGameObject)
                throw new NullReferenceException();

            if (null == _animator)
            {
                _animator = _viewGameObject.GetComponent<Animator>();
                return _animator;
            }
            else
            {
                return _animator;
            }
        }
        public void Hide()
        {
            _viewGameObject.SetActive(false);
        }

        public bool IsEnable()
        {
            return _viewGameObject.activeSelf;
        }

        public void SetTokenAwardAnimTextValue(long value)
        {
            // Writes only the bonus text with the serialized CoinFormat; the meter totals are not
            // touched.
            _BonusPoint.SetText(value.FormatCoins(_coinFormat));
        }

        public void ShowAwardToken()
        {
            _viewGameObject.SetActive(true);
            GetStateBehaviorsEvent();
        }

        [Inject]
        void Init(DiContainer container, ITokenFairyTokenAwardPresenter tokenAwardPresenter)
        {
            _container = container;
            _tokenFairyTokenAwardPresenter = tokenAwardPresenter;
        }

        void Start()
        {
            // Registration waits for Start, so the presenter receives this view only after Unity
            // has started it.
            _tokenFairyTokenAwardPresenter.RegisterView(this);
        }

        /// <summary>
        /// Runs on every ShowAwardToken. Assigning null to the event drops all subscribers,
        /// including any added before this call. Animator.GetBehaviour&lt;T&gt;() returns the first
        /// behaviour of that type on the controller, so only that one is hooked.
        /// </summary>
        void GetStateBehaviorsEvent()
        {
            _totalSequenceAmout = 0;
            _currentSequenceWinAmount = 0;
            CurrentViewSequenceComplete = null;

            _idleAnimEvent = GetAnimator().GetBehaviour<TokenFairyTokenAwardIdleAnimEvent>();
            _idleAnimEvent.OnStateEntered += OnTokenAwardIdleAnimEnterEventHandler;
            _idleAnimEvent.OnStateComplete += OnTokenAwardIdleAnimCompleteEventHandler;

            _meterDropAnimEvent = GetAnimator().GetBehaviour<TokenFairyTokenAwardMeterDropAnimEvent>();
            _meterDropAnimEvent.OnStateEntered += OnMeterDropAnimEnterEventHandler;
            _meterDropAnimEvent.OnStateExited += OnMeterDropExitAnimEventHandler;

            _simpleWinOneAnimEvent = GetAnimator().GetBehaviour<TokenFairyTokenAwardSimpleWinOneAnimEvent>();
            _simpleWinOneAnimEvent.OnStateExited += OnSimpleWinOneExitAnimEventHandler;

            _simpleWinTwoAnimEvent = GetAnimator().GetBehaviour<TokenFairyTokenAwardSimpleWinTwoAnimEvent>();
            _simpleWinTwoAnimEvent.OnStateExited += OnSimpleWinTwoExitAnimEventHandler;

            _midWinAnimEvent = GetAnimator().GetBehaviour<TokenFairyTokenAwardMidWinAnimEvent>();
            _midWinAnimEvent.OnStateExited += OnMidWinExitAnimEventHandler;

            _bigWinAnimEvent = GetAnimator().GetBehaviour<TokenFairyTokenAwardBigWinAnimEvent>();
            _bigWinAnimEvent.OnStateExited += OnBigWinExitAnimEventHandler;

            _fakeOutAnimEvent = GetAnimator().GetBehaviour<TokenFairyAwardFakeOutAnimEvent>();
            _fakeOutAnimEvent.OnStateExited += OnFakeOutAnimEventHandler;
        }

        /// <summary>
        /// A fake-out only signals completion and leaves the meter unchanged.
        /// </summary>
        void OnFakeOutAnimEventHandler(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            CurrentViewSequenceComplete?.Invoke(null, null);
        }

        /// <summary>
        /// The meter text is updated before completion is raised, so it already shows the new total
        /// when subscribers run; the other win exits below follow the same order.
        /// </summary>
        void OnBigWinExitAnimEventHandler(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            //set meter value
            UpdateMeterValue();
            CurrentViewSequenceComplete?.Invoke(null, null);
        }

        void OnMidWinExitAnimEventHandler(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            //set meter value
            UpdateMeterValue();
            CurrentViewSequenceComplete?.Invoke(null, null);
        }

        void OnSimpleWinTwoExitAnimEventHandler(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            //set meter value
            UpdateMeterValue();
            CurrentViewSequenceComplete?.Invoke(null, null);
        }

        void OnSimpleWinOneExitAnimEventHandler(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            //set meter value


            UpdateMeterValue();
            CurrentViewSequenceComplete?.Invoke(null, null);
        }

        /// <summary>
        /// Ends the whole sequence: both amounts go back to 0, completion is raised, then
        /// subscriptions are removed and the view hides, so the next show starts from a zero total.
        /// </summary>
        void OnMeterDropExitAnimEventHandler(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            _totalSequenceAmout = 0;
            _currentSequenceWinAmount = 0;
            CurrentViewSequenceComplete?.Invoke(null, null);
            _meterDropAnimEvent.OnStateEntered -= OnMeterDropAnimEnterEventHandler;
            _meterDropAnimEvent.OnStateExited -= OnMeterDropExitAnimEventHandler;
            _fakeOutAnimEvent.OnStateExited -= OnFakeOutAnimEventHandler;
            _bigWinAnimEvent.OnStateExited -= OnBigWinExitAnimEventHandler;
            _midWinAnimEvent.OnStateExited -= OnMidWinExitAnimEventHandler;
            _simpleWinTwoAnimEvent.OnStateExited -= OnSimpleWinTwoExitAnimEventHandler;
            _simpleWinOneAnimEvent.OnStateExited -= OnSimpleWinOneExitAnimEventHandler;
            _idleAnimEvent.OnStateEntered -= OnTokenAwardIdleAnimEnterEventHandler;
            _idleAnimEvent.OnStateExited -= OnTokenAwardIdleAnimCompleteEventHandler;
            //clear the value 
            _rewardPoint.SetText(string.Empty);
            Hide();
        }

        void OnTokenAwardIdleAnimCompleteEventHandler(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Unsubscribes itself, so idle completion is signalled once per ShowAwardToken.
            _idleAnimEvent.OnStateComplete -= OnTokenAwardIdleAnimCompleteEventHandler;
            CurrentViewSequenceComplete?.Invoke(null, null);
        }

        void OnMeterDropAnimEnterEventHandler(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        void OnTokenAwardIdleAnimEnterEventHandler(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        /// <summary>
        /// Execute the mtf BigWin animation sequence
        /// </summary>
        public void ExecuteTokenFairyTokenAwardBigWinSequence()
        {
            // Each trigger name must match a parameter in the view's Animator controller; Unity
            // keeps a trigger set until a transition consumes it.
            GetAnimator().SetTrigger("TriggerBigWin");
        }

        /// <summary>
        /// Execute the mtf entry animation
        /// </summary>
        public void ExecuteTokenFairyTokenAwardEntrySequence()
        {
            GetAnimator().SetTrigger("TriggerIntro");
        }

        /// <summary>
        /// Execute the mtf exit animation
        /// </summary>
        public void ExecuteTokenFairyTokenAwardExitSequence()
        {
            GetAnimator().SetTrigger("TriggerExit");
        }

        /// <summary>
        /// Execute the mtf fake out animation
        /// </summary>
        public void ExecuteTokenFairyTokenAwardFakeOutSequence()
        {
            GetAnimator().SetTrigger("TriggerFakeOut");
        }

        /// <summary>
        /// Execute the mtf midwin animation
        /// </summary>
        public void ExecuteTokenFairyTokenAwardMediumWinSequence()
        {
            GetAnimator().SetTrigger("TriggerMediumWin");
        }

        /// <summary>
        /// Execute the mtf small win1 animation
        /// </summary>
        public void ExecuteTokenFairyTokenAwardSmallWinOneSequence()
        {
            GetAnimator().SetTrigger("TriggerSmallWin1");
        }

        /// <summary>
        /// Execute the mtf small win animation 
        /// </summary>
        public void ExecuteTokenFairyTokenAwardSmallWinTwoSequence()
        {
            GetAnimator().SetTrigger("TriggerSmallWin2");
        }

        /// <summary>
        /// Dereferences the behaviour fields that ShowAwardToken assigns, so it expects a show to
        /// have happened first.
        /// </summary>
        public void Dispose()
        {
            _meterDropAnimEvent.OnStateEntered -= OnMeterDropAnimEnterEventHandler;
            _meterDropAnimEvent.OnStateExited -= OnMeterDropExitAnimEventHandler;
            _bigWinAnimEvent.OnStateComplete -= OnBigWinExitAnimEventHandler;
            _midWinAnimEvent.OnStateComplete -= OnMidWinExitAnimEventHandler;
            _simpleWinTwoAnimEvent.OnStateComplete -= OnSimpleWinTwoExitAnimEventHandler;
            _simpleWinOneAnimEvent.OnStateComplete -= OnSimpleWinOneExitAnimEventHandler;
            _idleAnimEvent.OnStateEntered -= OnTokenAwardIdleAnimEnterEventHandler;
            _idleAnimEvent.OnStateComplete -= OnTokenAwardIdleAnimCompleteEventHandler;
            _meterDropAnimEvent = null;
            _bigWinAnimEvent = null;
            _simpleWinTwoAnimEvent = null;
            _simpleWinOneAnimEvent = null;
            _idleAnimEvent = null;
            _midWinAnimEvent = null;
        }

        /// <summary>
        /// Adds the subscriber to listen to the event 
        /// </summary>
        public void AddEventHandler(EventHandler eventHandler)
        {
            // Subscribe only after ShowAwardToken, which clears every existing subscriber.
            CurrentViewSequenceComplete += eventHandler;
        }

        /// <summary>
        /// removing the subscriber from view complete sequence. 
        /// </summary>
        public void RemoveEventHandler(EventHandler eventHandler)
        {
            CurrentViewSequenceComplete -= eventHandler;
        }

        /// <summary>
        /// setting the meter drop value 
        /// </summary>
        public void SetTokenAwardMeterTextValue(long value)
        {
            //set the current sequence win amount 
            _currentSequenceWinAmount = value;
        }

        /// <summary>
        /// Adds the pending amount to the total, shows it and zeroes it, so a win exit with no new
        /// amount set leaves the total unchanged.
        /// </summary>
        void UpdateMeterValue()
        {
            _totalSequenceAmout += _currentSequenceWinAmount;
            _rewardPoint.SetText(_totalSequenceAmout.FormatCoins(_coinFormat));
            _currentSequenceWinAmount = 0;
        }
    }
}
