/*
 * Completes only when the spin scheduler raises ReelsRegistered. Execute itself just subscribes
 * and returns, so the sequence waits for the event to fire.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Sequences;
using Zenject;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Reels.Tasks {
    [SPKTask("WaitForReelsRegistered")]
    public class WaitForReelsRegisteredTask : AbstractTask {
        private ISpinScheduler _spinScheduler;


        public WaitForReelsRegisteredTask(ISpinScheduler spinScheduler) {
            _spinScheduler = spinScheduler;
        }

        public override void Execute() {

            _spinScheduler.ReelsRegistered += Complete;
        }
    }
}
