/*
 * Sequence task registered as ClearWinAmount. It clears the win box through the injected executor
 * and completes within the same call.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.Win
{
    [SPKTask("ClearWinAmount")]
    public class ClearWinAmountTask : AbstractTask
    {
        [Inject]
        private IWinBoxExecutor _winBoxExecutor;

        public override void Execute()
        {
            _winBoxExecutor.ClearWinAmount();
            Complete();
        }
    }
}
