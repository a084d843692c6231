/*
 * Sequence task that sets the selector animator parameter to the value mapped from the model's
 * FreeSpinsAwarded. It completes once the main stepper animator reports entering the
 * selector-complete state.
 */
using Raltero.Slots.GameFeatures.Freespins.Selector.Stepper.Model;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.MainAnimator.Stepper;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Freespins.Selector.Stepper.Task
{
    [SPKTask("AnimateSelectFreespins")]
    public class AnimateSelectFreespinsTask : AbstractTask
    {
        private readonly IFreeSpinsModel _freeSpinsModel;
        private readonly IFreespinsSelectorModel _freespinsSelectorModel;
        private readonly IMainStepperAnimatorPresenter _mainStepperAnimatorPresenter;
        
        public AnimateSelectFreespinsTask(IFreeSpinsModel freeSpinsModel, IFreespinsSelectorModel freespinsSelectorModel, IMainStepperAnimatorPresenter mainStepperAnimatorPresenter)
        {
            _freeSpinsModel = freeSpinsModel;
            _freespinsSelectorModel = freespinsSelectorModel;
            _mainStepperAnimatorPresenter = mainStepperAnimatorPresenter;
        }
        
        public override void Execute()
        {
            // Subscribed before the parameter changes, so an entry raised right after the change
            // is still caught.
            _mainStepperAnimatorPresenter.Animator.FreespinsSelectorCompleteStateEnter += OnFreespinsSelectionCompleted;
            _mainStepperAnimatorPresenter.Animator.Component.SetInteger(
                _freespinsSelectorModel.SelectionParameterName,
                _freespinsSelectorModel.GetAnimatorValue(_freeSpinsModel.FreeSpinsAwarded));
        }

        private void OnFreespinsSelectionCompleted()
        {
            // Unsubscribing stops later visits to that state from completing this task again.
            _mainStepperAnimatorPresenter.Animator.FreespinsSelectorCompleteStateEnter -= OnFreespinsSelectionCompleted;
            Complete();
        }
    }
}
