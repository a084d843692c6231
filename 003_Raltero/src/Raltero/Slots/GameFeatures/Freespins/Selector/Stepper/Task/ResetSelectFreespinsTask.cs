/*
 * Sequence task that sets the selector animator parameter back to its configured reset value and
 * completes at once, without waiting on any animator state.
 */
using Raltero.Slots.GameFeatures.Freespins.Selector.Stepper.Model;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.MainAnimator.Stepper;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Freespins.Selector.Stepper.Task
{
    [SPKTask("ResetSelectFreespins")]
    public class ResetSelectFreespinsTask : AbstractTask
    {
        private IMainStepperAnimatorPresenter _mainStepperAnimatorPresenter;
        private IFreespinsSelectorModel _freespinsSelectorModel;
        
        public ResetSelectFreespinsTask(IMainStepperAnimatorPresenter mainStepperAnimatorPresenter, IFreespinsSelectorModel freespinsSelectorModel)
        {
            _mainStepperAnimatorPresenter = mainStepperAnimatorPresenter;
            _freespinsSelectorModel = freespinsSelectorModel;
        }
        
        public override void Execute()
        {
            _mainStepperAnimatorPresenter.Animator.Component.SetInteger(
                _freespinsSelectorModel.SelectionParameterName,
                _freespinsSelectorModel.SelectionParameterResetValue);
            // Completes in the same call, so the next task starts while the animator may still be
            // transitioning.
            Complete();
        }
    }
}
