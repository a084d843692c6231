/*
 * Unity view for the chest multiplier award. ShowAwardMultipier activates the view, writes the
 * multiplier as text such as "3x" into both the entry and exit labels, and subscribes to three
 * animator state behaviours. The trigger methods start the intro, fairy-exit and multiplier-slam
 * animations. The behaviours' callbacks surface as the public entry, exit, slam-enter and
 * slam-complete events, all raised with null sender and args. Leaving the slam state ends the run:
 * it raises slam completion, removes the four subscriptions and hides the view.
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
    public class TokenFairyTokenMultipierView : MonoBehaviour, ITokenFairyTokenMultipierView
    {
        public event EventHandler ExitViewSequenceComplete;
        public event EventHandler SlamViewSequenceComplete;
        public event EventHandler SlamViewSequenceOnEnter;
        public event EventHandler EntryViewSequenceComplete;

        ITokenFairyTokenMultiplierPresenter _tokenFairyMultipierPresenter;

        [SerializeField] TextMeshProUGUI _viewEntryTextField;

        [SerializeField] TextMeshProUGUI _viewExitTextField;

        [SerializeField] GameObject _viewGameObject;

        private Animator _animator;

        private TokenMultipierCoinIdleAnimStateEvent coinIdleAnimStateBehavior;

        private TokenMultipierFairyExitAnimStateEvent fairyExitStateBehavior;

        private TokenMultiplierCoinSlamStateEvent coinSlamStateBehavior;

        private int _multiplierValue;

        [Inject]
        void Init(ITokenFairyTokenMultiplierPresenter multipierPresenter)
        {
            _tokenFairyMultipierPresenter = multipierPresenter;
        }

        /// <summary>
        /// Registers with the presenter in Start, after Zenject has injected it through Init.
        /// </summary>
        void Start()
        {
            _tokenFairyMultipierPresenter.RegisterView(this);
        }

        /// <summary>
        /// Caches the Animator on the view object on first use and throws NullReferenceException
        /// when the serialized view object is missing.
        /// </summary>
        public Animator GetAnimator()
        {
            if (null == _viewGameObject)
                throw new NullReferenceException();

            if (_animator == null)
            {
                _animator = _viewGameObject.GetComponent<Animator>();
            }

            return _animator;
        }
        public void Hide()
        {
            _viewGameObject.SetActive(false);
        }

        /// <summary>
        /// Adds subscriptions on every call; they are removed only in OnCoinSlamAnimComplete.
        /// </summary>
        public void ShowAwardMultipier(int multiplierValue)
        {
            _multiplierValue = multiplierValue;

            _viewGameObject.SetActive(true);

            coinIdleAnimStateBehavior = GetAnimator().GetBehaviour<TokenMultipierCoinIdleAnimStateEvent>();
            coinIdleAnimStateBehavior.OnStateComplete += OnCoinIdleEventAnimComplete;

            fairyExitStateBehavior = GetAnimator().GetBehaviour<TokenMultipierFairyExitAnimStateEvent>();
            fairyExitStateBehavior.OnStateComplete += OnFairyExitAnimComplete;

            coinSlamStateBehavior = GetAnimator().GetBehaviour<TokenMultiplierCoinSlamStateEvent>();
            coinSlamStateBehavior.OnStateExited += OnCoinSlamAnimComplete;
            coinSlamStateBehavior.OnStateEntered += OnCoinSlamAnimOnEnter;

            string multiplierText;

            // A value of 3 becomes "3x"; no formatting is applied beyond appending "x".
            multiplierText = multiplierValue.ToString() + "x";

            _viewEntryTextField.SetText(multiplierText);

            _viewExitTextField.SetText(multiplierText);
        }

        void OnCoinSlamAnimOnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            SlamViewSequenceOnEnter?.Invoke(null, null);
        }

        void OnCoinSlamAnimComplete(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {

            // Completion is raised before unsubscribing and hiding, so subscribers run while the
            // view is still active.
            SlamViewSequenceComplete?.Invoke(null, null);
            coinSlamStateBehavior.OnStateExited -= OnCoinSlamAnimComplete;
            fairyExitStateBehavior.OnStateComplete -= OnFairyExitAnimComplete;

            coinSlamStateBehavior.OnStateEntered -= OnCoinSlamAnimOnEnter;
            coinIdleAnimStateBehavior.OnStateComplete -= OnCoinIdleEventAnimComplete;
            Hide();
        }

        void OnFairyExitAnimComplete(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            ExitViewSequenceComplete?.Invoke(null, null);
        }

        void OnCoinIdleEventAnimComplete(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            EntryViewSequenceComplete?.Invoke(null, null);
        }


        /// <summary>
        /// The trigger names used below must match parameters in the view's Animator controller.
        /// </summary>
        public void ExecuteTokenFairyMultiplierEntrySequence()
        {
            //Entry sequence 
            GetAnimator().SetTrigger("TriggerIntro");
        }

        public void ExecuteTokenFairyExitSequence()
        {
            //Fairy exit sequence
            GetAnimator().SetTrigger("TokenFairyExit");

        }

        public void ExecuteMultiplierSlamSequence()
        {
            //Multiplier Slam sequence
            GetAnimator().SetTrigger("MultiplierSlam");
        }
    }
}
