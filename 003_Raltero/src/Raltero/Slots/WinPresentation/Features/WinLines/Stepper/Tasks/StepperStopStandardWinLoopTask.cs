/*
 * Stops the win highlight looper and completes at once, without waiting for StopCompleted.
 * StepperStopAllWinHighlightsLoopTask, by contrast, waits for that event.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Utils;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Tasks
{
    [SPKTask("StepperStopStandardWinLoop", Description = "Stops the normal win loop (has to be started by StepperStartNormalWinLoop")]
    public class StepperStopStandardWinLoopTask : AbstractTask
    {
        private IWinHighlightStepperLooper _looper;

        public StepperStopStandardWinLoopTask(IWinHighlightStepperLooper looper)
        {
            _looper = looper;
        }


        public override void Execute()
        {
            _looper.Stop();

            Complete();
        }
    }
}
