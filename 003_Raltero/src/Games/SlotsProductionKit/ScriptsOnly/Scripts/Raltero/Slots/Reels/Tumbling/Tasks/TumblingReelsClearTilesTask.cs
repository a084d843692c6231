/*
 * Asks the spin scheduler to clear its tiles and completes straight away. Nothing waits for any
 * clearing to finish.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Sequences;
using Zenject;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Reels.Tumbling.Tasks {
    [SPKTask("TumblingReelsClearTiles")]
    public class TumblingReelsClearTilesTask : AbstractTask {
        private ISpinScheduler _spinScheduler;

        public TumblingReelsClearTilesTask(ISpinScheduler spinScheduler
        ) {
            _spinScheduler = spinScheduler;

        }

        public override void Execute() {
            _spinScheduler.ClearTiles();
            Complete();
        }
    }
}
