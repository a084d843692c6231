/*
 * Sequence condition, registered as HasJackpot, that is met exactly when the injected jackpot
 * presenter's view controller reports a jackpot.
 */
namespace Raltero.Slots.StarsAndSevens
{
    using Raltero.Slots.GameStates.SerializableConfig;
    using Raltero.Slots.Sequences.Conditions;
    using Zenject;

    [SPKCondition("HasJackpot", false)]
    public class WinTierCondition : ICondition
    {
        private JackpotAnimatorPresenter jackpotController;

        [Inject]
        private void Init(JackpotAnimatorPresenter _jackpotController)
        {
            jackpotController = _jackpotController;
        }

        bool ICondition.isMet()
        {
            // Read through the presenter's view on every check, so the result is never cached.
            return jackpotController.view.jackpotController.GetHasJackpot();
        }
    }
}
