/*
 * Animator state machine behaviours that turn Mecanim enter and exit callbacks into presenter
 * calls. Each instance is configured in the inspector by three enums: whether it reacts to a plain
 * state or a sub-state machine, whether it acts on entry or on exit, and whether it activates or
 * deactivates. The sealed callbacks filter on the first two choices, and Execute dispatches on the
 * third. The subclasses only map Activate and Deactivate onto paired presenter methods, such as
 * starting and stopping the rollup or adding and removing touch-to-skip.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinTiersSystem
{
    public abstract class WinTierAnimatorState : StateMachineBehaviour
    {
        private enum ActivationType
        {
            ACTIVATING,
            DEACTIVATING
        }
        private enum ExecutionType
        {
            EXECUTE_ON_ENTRY,
            EXECUTE_ON_EXIT
        }
        private enum StateType
        {
            STATE,
            STATE_MACHINE
        }


        [SerializeField]
        private StateType _stateType;

        [SerializeField]
        private ExecutionType _executionType;

        [SerializeField]
        private ActivationType _activationType;

        protected abstract void Activate();
        protected abstract void Deactivate();

        /// <summary>
        /// Assigned from outside through the public setter. It must be set before the animator
        /// fires a matching callback, because every subclass dereferences it without a null check.
        /// </summary>
        public WinTierAnimatorPresenter Presenter { protected get; set; }

        private bool State => _stateType == StateType.STATE;
        private bool StateMachine => _stateType == StateType.STATE_MACHINE;

        private bool OnEntry => _executionType == ExecutionType.EXECUTE_ON_ENTRY;
        private bool OnExit => _executionType == ExecutionType.EXECUTE_ON_EXIT;

        /// <summary>
        /// Runs exactly one of Activate or Deactivate, chosen by the serialized activation type.
        /// </summary>
        private void Execute()
        {
            switch (_activationType)
            {
                case ActivationType.ACTIVATING:
                    Activate();
                    break;
                case ActivationType.DEACTIVATING:
                    Deactivate();
                    break;
            }
        }

        /// <summary>
        /// The four callbacks are sealed so subclasses cannot bypass the filter. For example,
        /// STATE_MACHINE with EXECUTE_ON_ENTRY runs Execute when the sub-state machine is entered,
        /// and the plain state callbacks then do nothing.
        /// </summary>
        public sealed override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {
            if (StateMachine && OnEntry)
            {
                Execute();
            }
        }

        public sealed override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
        {
            if (StateMachine && OnExit)
            {
                Execute();
            }
        }

        public sealed override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (State && OnEntry)
            {
                Execute();
            }
        }

        public sealed override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (State && OnExit)
            {
                Execute();
            }
        }
    }

    public class WinTierAnimatorStateRollup : WinTierAnimatorState
    {
        /// <summary>
        /// Rollup length handed to the presenter when this state activates; it is set per state in
        /// the inspector.
        /// </summary>
        [SerializeField]
        private float _duration;

        protected override void Activate()
        {
            Presenter.StartRollup(_duration);
        }

        protected override void Deactivate()
        {
            Presenter.StopRollup();
        }
    }

    public class WinTierAnimatorStateSkipButtonController : WinTierAnimatorState
    {
        protected override void Activate()
        {
            Presenter.EnableSkipButton();
        }

        protected override void Deactivate()
        {
            Presenter.DisableSkipButton();
        }
    }

    public class WinTierAnimatorStateSkipTouchAnywhere : WinTierAnimatorState
    {
        protected override void Activate()
        {
            Presenter.AddTouchAnywhereToSkip();
        }

        protected override void Deactivate()
        {
            Presenter.RemoveTouchAnywhereToSkip();
        }
    }

    public class WinTierAnimatorStateTier : WinTierAnimatorState
    {
        [SerializeField]
        private WinTiers _tier;

        protected override void Activate()
        {
            Presenter.EnterWinTierAnimatorState(_tier);
        }

        protected override void Deactivate()
        {
            Presenter.ExitWinTierAnimatorState(_tier);
        }
    }
}
