/*
 * Forwards the run and reset transition calls to a view. MMTransitionAnimationView.Init assigns
 * that view, so either call made before then hits a null View.
 */
namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    public class MMTransitionAnimationPresenter : IMMTransitionAnimationPresenter
    {
        public MMTransitionAnimationView View{ get; set; }

        public void AnimateTranstion()
        {
            View.RunTransitionAnimation();
        }

        public void ResetAnimateTranstion()
        {
            View.ResetTransitionAnimation();
        }
    }
}
