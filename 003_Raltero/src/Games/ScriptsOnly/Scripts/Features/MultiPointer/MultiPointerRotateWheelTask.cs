/*
 * Sequence task that snaps the multi-pointer wheel to the angle derived from the index and segment
 * count given at picker start, then completes immediately without waiting for animation.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Games.ScriptsOnly.Scripts.Features.MultiPointer
{
    [SPKTask("MultiPointerRotateWheel")]
    public class MultiPointerRotateWheelTask : AbstractTask
    {
        private IMultiPointerExecutor _multiPointerExecutor;

        public MultiPointerRotateWheelTask(IMultiPointerExecutor multiPointerExecutor)
        {
            _multiPointerExecutor = multiPointerExecutor;
        }

        public override void Execute()
        {
            _multiPointerExecutor.RotateWheel();
            Complete();
        }
    }
}
