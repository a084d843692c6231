/*
 * A sequence task that counts the total free spins up after a retrigger. Execute hands the
 * configured interval and clip to the executor's total count-up and finishes only when the
 * executor calls Complete.
 */
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Keypad.Freespins.Remaining;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.Keypad.FreeSpins.Remaining
{
    [SPKTask("RemainingFreeSpinsRetriggerCountup")]
    public class RemainingFreeSpinsRetriggerCountupTask : AbstractTask
    {
        [Inject]
        private IRemainingFreeSpinsExecutor _remainingFreeSpinsExecutor;

        [Inject]
        private FreeSpinsRetriggerConfigVO _freeSpinsRetriggerConfigVo;

        public override void Execute()
        {
            // Despite its name, this executor call animates the total count, not the remaining
            // count.
            _remainingFreeSpinsExecutor.UpdateRemaingFreeSpinsWithCountup(
                _freeSpinsRetriggerConfigVo.countupTimeInterval,
                _freeSpinsRetriggerConfigVo.countupAudioClip,
                Complete);
        }
    }
}
