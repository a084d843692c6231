/*
 * Stops the win highlight looper and completes only when the looper raises StopCompleted. The
 * handler unsubscribes itself before completing, so a later stop cannot complete this task a
 * second time.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Utils;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Tasks
{
    [SPKTask("StepperStopAllWinHighlightsLoop")]
    public class StepperStopAllWinHighlightsLoopTask : AbstractTask
    {
        private IWinHighlightStepperLooper _looper;

        public StepperStopAllWinHighlightsLoopTask(IWinHighlightStepperLooper looper)
        {
            _looper = looper;
        }

        public override void Execute()
        {
            // The handler is attached before Stop is called, so a StopCompleted raised during Stop
            // itself is still caught.
            _looper.StopCompleted += OnStopCompleted;
            _looper.Stop();
        }

        private void OnStopCompleted()
        {
            _looper.StopCompleted -= OnStopCompleted;
            Complete();
        }
    }
}
