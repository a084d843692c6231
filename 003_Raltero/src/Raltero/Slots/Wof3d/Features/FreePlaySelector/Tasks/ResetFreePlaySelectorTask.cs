/*
 * Asks the free-play selector executor to reset its selections and completes at once, without
 * waiting for any reset animation.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Wof3d.Features.FreePlaySelector.Tasks
{
    [SPKTask("ResetFreePlaySelector")]
    public class ResetFreePlaySelectorTask : AbstractTask
    {
        private IFreePlaySelectorExecutor _freePlaySelectorExecutor;

        public ResetFreePlaySelectorTask(IFreePlaySelectorExecutor freePlaySelectorExecutor)
        {
            _freePlaySelectorExecutor = freePlaySelectorExecutor;
        }

        public override void Execute()
        {
            _freePlaySelectorExecutor.Reset();
            
            Complete();
        }
    }
}
