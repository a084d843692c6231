/*
 * Writes the envelope payout into the win box display and completes immediately, without waiting
 * for any animation. The payout is read from the envelope model when the task executes.
 */
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Sequences;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Wof3d.Features.Envelope.Model;
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.Wof3d.Features.Envelope.Tasks
{
    [SPKTask("Wof3dShowEnvelopeCredits")]
    public class ShowEnvelopeCreditsTask : AbstractTask
    {
        private IWinBoxExecutor _winBoxExecutor;
        private IEnvelopeModel _envelopeModel;

        public ShowEnvelopeCreditsTask(IWinBoxExecutor winBoxExecutor,
            IEnvelopeModel envelopeModel)
        {
            _winBoxExecutor = winBoxExecutor;
            _envelopeModel = envelopeModel;
        }

        public override void Execute()
        {
            // Only the display changes here; DispatchEnvelopeCreditsTask is the task that adds the
            // payout to the balance.
            _winBoxExecutor.ShowWinAmount(_envelopeModel.Payout);
            Complete();
        }
    }
}
