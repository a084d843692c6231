/*
 * Starts the free-play selector and stays running until the player picks. Complete is passed to
 * Start as the callback, so the task ends only when the selector reports a choice.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Wof3d.Features.FreePlaySelector.Tasks
{
    [SPKTask("WaitForFreePlaySelection")]
    public class WaitForFreePlaySelectionTask : AbstractTask
    {
        private IFreePlaySelectorExecutor _freePlaySelectorExecutor;

        public WaitForFreePlaySelectionTask(IFreePlaySelectorExecutor freePlaySelectorExecutor)
        {
            _freePlaySelectorExecutor = freePlaySelectorExecutor;
        }

        public override void Execute()
        {
            _freePlaySelectorExecutor.Start(Complete);
        }
    }
}
