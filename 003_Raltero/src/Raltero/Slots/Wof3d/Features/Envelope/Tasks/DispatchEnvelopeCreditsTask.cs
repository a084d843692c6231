/*
 * Credits the envelope feature's payout to the player's balance as token balance and finishes at
 * once. The amount is read from the envelope model only when the task executes.
 */
using Raltero.Services.NetworkServices;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.WinTiersSystem;
using Raltero.Slots.Wof3d.Features.Envelope.Model;

namespace Raltero.Slots.Wof3d.Features.Envelope.Tasks
{
    [SPKTask("Wof3dDispatchEnvelopeCredits")]
    public class DispatchEnvelopeCreditsTask : AbstractTask
    {
        private IBalanceModel _balanceModel;
        private IEnvelopeModel _envelopeModel;

        public DispatchEnvelopeCreditsTask(IBalanceModel balanceModel,
            IEnvelopeModel envelopeModel)
        {
            _balanceModel = balanceModel;
            _envelopeModel = envelopeModel;
        }

        public override void Execute()
        {
            // The task completes right after this call and does not wait for any balance display
            // to update.
            _balanceModel.AddToBalance(_envelopeModel.Payout, BalanceType.token);

            Complete();
        }
    }
}
