/*
 * Exposes a Unity Animator and five parameterless events, each named for entering or exiting an
 * animator state such as stacked win, spin complete or symbol highlight.
 */
namespace Raltero.Slots.MainAnimator.Stepper {
    using System;
    using UnityEngine;

    public interface IMainStepperAnimator {
        Animator Component { get; }

        event Action StackedWinStateEnter;

        event Action SpinCompleteStateEnter;

        event Action FreespinsSelectorCompleteStateEnter;

        event Action CameraAnimationCompleteStateExit;

        event Action SymbolHighlightCompleteStateExit;
    }
}
