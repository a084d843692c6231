/*
 * Exposes the transition view, with one call to play the transition and one to reset it.
 */
namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    public interface IMMTransitionAnimationPresenter
    {
        MMTransitionAnimationView View { get; }

        void AnimateTranstion();

        void ResetAnimateTranstion();
    }
}
