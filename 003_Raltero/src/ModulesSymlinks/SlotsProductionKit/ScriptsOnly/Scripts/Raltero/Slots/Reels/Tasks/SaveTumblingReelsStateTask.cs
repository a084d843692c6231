/*
 * Sequence task that asks the spin scheduler to save the tiles currently on the reels, then
 * completes at once, so the next step runs after the save call returns.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Sequences;

namespace ModulesSymlinks.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Reels.Tasks
{
    [SPKTask("SaveTumblingReelsState")]
    public class SaveTumblingReelsStateTask : AbstractTask
    {
        private readonly ISpinScheduler _spinScheduler;

        public SaveTumblingReelsStateTask(ISpinScheduler spinScheduler)
        {
            _spinScheduler = spinScheduler;
        }

        public override void Execute()
        {
            _spinScheduler.SaveCurrentTilesOnReels();
            
            Complete();
        }
    }
}
