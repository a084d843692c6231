/*
 * Sequence task that resets every envelope in the multi-pointer picker, clearing red state,
 * clickability and selection, then completes right away without waiting for reset animations.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Games.ScriptsOnly.Scripts.Features.MultiPointer
{
    [SPKTask("MultiPointerEnvelopePickerReset")]
    public class MultiPointerEnvelopePickerResetTask : AbstractTask
    {
        private IMultiPointerExecutor _multiPointerExecutor;

        public MultiPointerEnvelopePickerResetTask(IMultiPointerExecutor multiPointerExecutor)
        {
            _multiPointerExecutor = multiPointerExecutor;
        }

        public override void Execute()
        {
            _multiPointerExecutor.ResetPicker();
            Complete();
        }
    }
}
