/*
 * Sequence task that turns both double wheels to their landing angles through the executor and
 * completes at once, without waiting for any animation; StartDoubleWheel must have run first so
 * the view already holds a request.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Games.ScriptsOnly.Scripts.Features.DoubleWheel
{
    [SPKTask("DoublWheelRotateWheelsTask")]
    public class DoubleWheelRotateWheelsTask : AbstractTask
    {
        private IDoubleWheelExecutor _doubleWheelExecutor;

        public DoubleWheelRotateWheelsTask(IDoubleWheelExecutor doubleWheelExecutor)
        {
            _doubleWheelExecutor = doubleWheelExecutor;
        }

        public override void Execute()
        {
            _doubleWheelExecutor.RotateWheels();
            Complete();
        }
    }
}
