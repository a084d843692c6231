/*
 * Sequence task that sets a named float parameter on the main stepper animator. Its two
 * parameters, the name at index 0 and the value at index 1, match the constructor order.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.MainAnimator.Stepper;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Reels.Stepper.Tasks
{
    [SPKTask("SetMainStepperAnimatorFloatParameter")]
    [SPKParameter("Parameter name", typeof(string), Index = 0)]
    [SPKParameter("Parameter value", typeof(float), Index = 1)]
    public class SetMainStepperAnimatorFloatParameterTask : AbstractTask
    {
        private string _parameterName;
        private float _parameterValue;
        private IMainStepperAnimatorPresenter _mainStepperAnimatorPresenter;

        public SetMainStepperAnimatorFloatParameterTask(string parameterName, float parameterValue,
            IMainStepperAnimatorPresenter mainStepperAnimatorPresenter)
        {
            _parameterName = parameterName;
            _parameterValue = parameterValue;
            _mainStepperAnimatorPresenter = mainStepperAnimatorPresenter;
        }

        public override void Execute()
        {
            // The name is resolved only at execution time, so it must match a float parameter on
            // the animator. The task then completes at once.
            _mainStepperAnimatorPresenter.Animator.Component.SetFloat(_parameterName, _parameterValue);
            Complete();
        }
    }
}
