/*
 * Stores the stepper animator once it registers and announces the registration. Consumers check
 * IsReady or subscribe to OnAnimatorInitialized, and Dispose clears that event.
 */
using Raltero.Slots.SharedVariables;

namespace Raltero.Slots.MainAnimator.Stepper
{
    public class MainStepperAnimatorPresenter : IMainStepperAnimatorPresenter, System.IDisposable
    {
        public IMainStepperAnimator Animator { get; private set; }

        public bool IsReady => Animator != null;
        
        public event System.Action OnAnimatorInitialized;
        /// <summary>
        /// A second call replaces the stored animator and raises the event again.
        /// </summary>
        public void InitAnimator(IMainStepperAnimator mainStepperAnimator)
        {
            Animator = mainStepperAnimator;
            OnAnimatorInitialized?.Invoke();
        }

        public void Dispose()
        {
            OnAnimatorInitialized = null;
        }
    }
}
