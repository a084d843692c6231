/*
 * Sequence task that sets a named bool parameter on the main stepper animator. Its two parameters,
 * the name at index 0 and the value at index 1, match the constructor order.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.MainAnimator.Stepper;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Reels.Stepper.Tasks
{
    [SPKTask("SetMainStepperAnimatorBoolParameter")]
    [SPKParameter("Parameter name", typeof(string), Index = 0)]
    [SPKParameter("Parameter value", typeof(bool), Index = 1)]
    public class SetMainStepperAnimatorBoolParameterTask : AbstractTask
    {
        private string _parameterName;
        private bool _parameterValue;
        private IMainStepperAnimatorPresenter _mainStepperAnimatorPresenter;

        public SetMainStepperAnimatorBoolParameterTask(string parameterName, bool parameterValue,
            IMainStepperAnimatorPresenter mainStepperAnimatorPresenter)
        {
            _parameterName = parameterName;
            _parameterValue = parameterValue;
            _mainStepperAnimatorPresenter = mainStepperAnimatorPresenter;
        }

        public override void Execute()
        {
            // The name is resolved only at execution time, so it must match a bool parameter on
            // the animator. The task then completes at once.
            _mainStepperAnimatorPresenter.Animator.Component.SetBool(_parameterName, _parameterValue);
            Complete();
        }
    }
}
