/*
 * Asks the money wheel executor to spin and completes immediately, so the sequence does not wait
 * for the spin to finish.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Wof3d.Features.MoneyWheel.Tasks
{
    [SPKTask("Wof3dSpinMoneyWheel")]
    public class SpinMoneyWheelTask : AbstractTask
    {
        private readonly IMoneyWheelExecutor _moneyWheelExecutor;

        public SpinMoneyWheelTask(IMoneyWheelExecutor moneyWheelExecutor)
        {
            _moneyWheelExecutor = moneyWheelExecutor;
        }

        public override void Execute()
        {
            _moneyWheelExecutor.Spin();

            Complete();
        }
    }
}
