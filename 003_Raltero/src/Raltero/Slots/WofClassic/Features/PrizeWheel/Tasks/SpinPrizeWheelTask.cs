/*
 * Sequence task that asks the shared prize wheel executor to spin and completes in the same call,
 * so the following tasks do not wait for the spin to end.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.WofClassic.Features.PrizeWheel.Tasks
{
    /// <summary>
    /// Starts a mini Wheel Spin
    /// </summary>
    [SPKTask("SpinPrizeWheel")]
    public class SpinPrizeWheelTask : AbstractTask
    {
        private IPrizeWheelExecutor _prizeWheelExecutor;
        
        public SpinPrizeWheelTask(IPrizeWheelExecutor  prizeWheelExecutor)
        {
            _prizeWheelExecutor = prizeWheelExecutor;
        }
        
        public override void Execute()
        {
            _prizeWheelExecutor.SpinPrizeWheel();
            Complete();
        }
    }
}
