/*
 * Sequence task, registered as "ResetReelsNudge", that sets the reels nudge back to the configured
 * NudgeResetValue and completes straight away.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Stepper.Data;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Reels.Stepper.Tasks
{
    [SPKTask("ResetReelsNudge")]
    public class ResetReelsNudgeTask : AbstractTask
    {
        private IReelsContainerStepperExecutor _reelsContainerStepperExecutor;
        private NudgeConfiguration _nudgeConfiguration;

        public ResetReelsNudgeTask(
            IReelsContainerStepperExecutor reelsContainerStepperExecutor,
            NudgeConfiguration nudgeConfiguration)
        {
            _reelsContainerStepperExecutor = reelsContainerStepperExecutor;
            _nudgeConfiguration = nudgeConfiguration;
        }

        public override void Execute()
        {
            // Passed as a float here, while SetReelsNudgeTask truncates its value to int before
            // the same call.
            _reelsContainerStepperExecutor.SetReelsNudge(_nudgeConfiguration.NudgeResetValue);
            // Completion comes right after the call, with no wait on the reels.
            Complete();
        }
    }
}
