/*
 * Turns Animator state machine behaviours into plain C# events for the stepper's main animation.
 * OnEnable finds every behaviour of five marker types on the serialized Animator. It hooks their
 * state-enter or state-exit callbacks to private handlers, and each handler raises one
 * parameterless public event. OnDisable unhooks the same handlers. Zenject calls Init, which hands
 * this component to the presenter so other code can reach it and its events through the presenter.
 * OnDestroy drops all subscribers.
 */
using Raltero.Slots.Animation;
using Raltero.Slots.GameFeatures.Freespins.Selector.Stepper.Event;
using Raltero.Slots.MainAnimator.Stepper.Events;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Views.Events;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.MainAnimator.Stepper
{
    public class MainStepperAnimator : MonoBehaviour, IMainStepperAnimator
    {
        /// <summary>
        /// Must be assigned in the inspector, because OnEnable and OnDisable use it without a null
        /// check.
        /// </summary>
        [SerializeField] private Animator _animator;

        private IMainStepperAnimatorPresenter _mainStepperAnimatorPresenter;

        public Animator Component => _animator;

        public event System.Action StackedWinStateEnter;
        /// <summary>
        /// The signature matches the behaviour callback, but the animator, state info and layer are
        /// dropped, so listeners can't tell which state or layer fired.
        /// </summary>
        private void stackedWinStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            StackedWinStateEnter?.Invoke();
        }
        
        public event System.Action SpinCompleteStateEnter;
        private void spinCompleteStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            SpinCompleteStateEnter?.Invoke();
        }
        
        public event System.Action FreespinsSelectorCompleteStateEnter;
        private void freespinsSelectorCompleteStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            FreespinsSelectorCompleteStateEnter?.Invoke();
        }

        /// <summary>
        /// The camera and symbol-highlight events fire when their state is exited, while the other
        /// three fire when their state is entered.
        /// </summary>
        public event System.Action CameraAnimationCompleteStateExit;
        private void cameraAnimationCompleteStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            CameraAnimationCompleteStateExit?.Invoke();
        }

        public event System.Action SymbolHighlightCompleteStateExit;

        private void symbolHighlightCompleteStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            SymbolHighlightCompleteStateExit?.Invoke();
        }

        /// <summary>
        /// Registration with the presenter happens at injection time, so the presenter's IsReady
        /// stays false until Zenject has injected this component.
        /// </summary>
        [Inject]
        public void Init(IMainStepperAnimatorPresenter mainStepperAnimatorPresenter)
        {
            _mainStepperAnimatorPresenter = mainStepperAnimatorPresenter;
            _mainStepperAnimatorPresenter.InitAnimator(this);
        }

        /// <summary>
        /// GetBehaviours returns every instance of a marker type in the controller, so several
        /// states carrying the same marker all raise the one event. Subscribing here and
        /// unsubscribing the same method groups in OnDisable keeps a disable/enable cycle from
        /// adding duplicate handlers.
        /// </summary>
        private void OnEnable()
        {
            foreach (var behaviour in _animator.GetBehaviours<StepperStackedWinMechanimEvent>())
            {
                behaviour.OnStateEntered += stackedWinStateEnter;
            }
            
            foreach (var behaviour in _animator.GetBehaviours<SpinCompletedMechanimEvent>())
            {
                behaviour.OnStateEntered += spinCompleteStateEnter;
            }
            
            foreach (var behaviour in _animator.GetBehaviours<FreespinsSelectorExitMechanimEvent>())
            {
                behaviour.OnStateEntered += freespinsSelectorCompleteStateEnter;
            }
            
            foreach (var behaviour in _animator.GetBehaviours<CameraAnimationCompletedMechanimEvent>())
            {
                behaviour.OnStateExited += cameraAnimationCompleteStateExit;
            }
            
            foreach (var behaviour in _animator.GetBehaviours<StepperSymbolHighlightCompletedEvent>())
            {
                behaviour.OnStateExited += symbolHighlightCompleteStateExit;
            }
        }

        /// <summary>
        /// Removes exactly the handlers added in OnEnable. Removing a handler that was never added
        /// does nothing for C# events.
        /// </summary>
        private void OnDisable()
        {
            foreach (var behaviour in _animator.GetBehaviours<StepperStackedWinMechanimEvent>())
            {
                behaviour.OnStateEntered -= stackedWinStateEnter;
            }
            
            foreach (var behaviour in _animator.GetBehaviours<SpinCompletedMechanimEvent>())
            {
                behaviour.OnStateEntered -= spinCompleteStateEnter;
            }
            
            foreach (var behaviour in _animator.GetBehaviours<FreespinsSelectorExitMechanimEvent>())
            {
                behaviour.OnStateEntered -= freespinsSelectorCompleteStateEnter;
            }
            
            foreach (var behaviour in _animator.GetBehaviours<CameraAnimationCompletedMechanimEvent>())
            {
                behaviour.OnStateExited -= cameraAnimationCompleteStateExit;
            }
            
            foreach (var behaviour in _animator.GetBehaviours<StepperSymbolHighlightCompletedEvent>())
            {
                behaviour.OnStateExited -= symbolHighlightCompleteStateExit;
            }
        }

        /// <summary>
        /// Clearing the events releases the delegates of external listeners once the component is
        /// destroyed.
        /// </summary>
        private void OnDestroy()
        {
            StackedWinStateEnter = null;
            SpinCompleteStateEnter = null;
            FreespinsSelectorCompleteStateEnter = null;
            CameraAnimationCompleteStateExit = null;
            SymbolHighlightCompleteStateExit = null;
        }
    }
}
