/*
 * Shows the envelope payout of the latest spin, formatted with the configured coin format, in the
 * message display with the configured id, then completes at once.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.MessageDisplay;
using Raltero.Slots.Sequences;
using Raltero.Slots.Utils;
using Raltero.Slots.Wof3d.Features.Envelope.Model;

namespace Raltero.Slots.Wof3d.Features.Envelope.Tasks
{
    [SPKTask("Wof3dUpdateEnvelopeCreditsDisplayMessage")]
    [SPKParameter("Message display Id", typeof(string), Index = 0)]
    [SPKParameter("Coin format", typeof(CoinFormat), Index = 1)]
    public class UpdateEnvelopeCreditsDisplayMessageTask : AbstractTask
    {
        private readonly string _messageDisplayId;
        private readonly CoinFormat _coinFormat;
        private readonly IMessageDisplayExecutor _messageDisplayExecutor;
        private readonly IEnvelopeModel _envelopeModel;

        public UpdateEnvelopeCreditsDisplayMessageTask(string messageDisplayId, CoinFormat coinFormat, IMessageDisplayExecutor messageDisplayExecutor, IEnvelopeModel envelopeModel)
        {
            _messageDisplayId = messageDisplayId;
            _coinFormat = coinFormat;
            _messageDisplayExecutor = messageDisplayExecutor;
            _envelopeModel = envelopeModel;
        }

        public override void Execute()
        {
            // Payout is whatever EnvelopeModel last populated, so this should run after the spin
            // data update; with no envelope it shows 0 in the given format.
            _messageDisplayExecutor.Show(_envelopeModel.Payout.FormatCoins(_coinFormat), _messageDisplayId);
            Complete();
        }
    }
}
