/*
 * A state that handles a wager attempt without enough coins: on entry it runs three tasks in
 * order, and once they finish it raises NOT_ENOUGH_COINS_COMPLETED.
 */
namespace Raltero.Slots.GameStates.States
{
    using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.GameIntegration.Dispatcher;
    using Raltero.Slots.GameFeatures.Autoplay;
    using Raltero.Slots.GameIntegration.Tasks;
    using Zenject;

    public class NotEnoughCoinsState : SequenceState
    {
        [Inject]
        public void Init(IInstantiator instantiator)
        {
            Name = GameStateName.NOT_ENOUGH_COINS;

            // The tasks are created through the instantiator so their own dependencies get
            // injected; the order they are added is the order they run.
            DisableAutoSpinTask disableAutoSpinTask = instantiator.Instantiate<DisableAutoSpinTask>();
            NotifyNotEnoughCoinsTask notifyNotEnoughCoinsTask = instantiator.Instantiate<NotifyNotEnoughCoinsTask>();
            NotifyPlaceWagerAtemptTask notifyTask = instantiator.Instantiate<NotifyPlaceWagerAtemptTask>();

            OnEntrySequence.AddTask(disableAutoSpinTask);
            OnEntrySequence.AddTask(notifyNotEnoughCoinsTask);
            OnEntrySequence.AddTask(notifyTask);

            SetEventForOnEntryCompleteSequence(GameFlowFSM.EventType.NOT_ENOUGH_COINS_COMPLETED);
        }
    }
}
