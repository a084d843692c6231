/*
 * Asks the background highlight executor to stop and completes at once. The presenter passes this
 * on to the view, which fires whichever off triggers match the highlights that are currently
 * active.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Views;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Tasks
{
    [SPKTask("StepperStopStackedWinHighlights")]
    public class StepperStopStackedWinHighlightsTask : AbstractTask
    {
        private readonly IBackgroundHighlightStepperExecutor _executor;

        public StepperStopStackedWinHighlightsTask( IBackgroundHighlightStepperExecutor executor)
        {
            _executor = executor;
        }

        public override void Execute()
        {
            _executor.Stop();
            
            Complete();
        }
    }
}
