/*
 * A sequence task that counts the remaining free spins up after a retrigger. Execute passes the
 * configured per-spin interval and count-up clip to the injected executor, which calls Complete
 * only when the count-up ends.
 */
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Keypad.Freespins.Remaining;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.Keypad.FreeSpins.Remaining
{
    [SPKTask("RemainingAndTotalFSRetriggerCountupTask")]
    public class RemainingAndTotalFSRetriggerCountupTask : AbstractTask
    {
        [Inject]
        private IRemainingFreeSpinsExecutor _remainingFreeSpinsExecutor;

        [Inject]
        private FreeSpinsRetriggerConfigVO _freeSpinsRetriggerConfigVo;

        public override void Execute()
        {
            // Complete is passed as the callback, so the task stays unfinished until the
            // executor's tween completes.
            _remainingFreeSpinsExecutor.UpdateRemaingAndTotalFSWithCountup(
                _freeSpinsRetriggerConfigVo.countupTimeInterval,
                _freeSpinsRetriggerConfigVo.countupAudioClip,
                Complete);
        }
    }
}
