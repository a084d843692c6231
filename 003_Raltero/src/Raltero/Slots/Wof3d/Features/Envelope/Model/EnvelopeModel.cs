/*
 * Holds the envelope outcome of the latest spin, refreshed each time the spin data provider
 * reports an update.
 */
using Raltero.Slots.Services.Providers;
using Newtonsoft.Json;

namespace Raltero.Slots.Wof3d.Features.Envelope.Model
{
    public class EnvelopeModel : IEnvelopeModel
    {
        private readonly ISpinDataProvider _spinDataProvider;

        public int Multiplier { get; private set; }

        public bool HasWildBonus { get; private set; }

        public long Payout { get; private set; }

        public bool HasEnvelope { get; private set; }

        public EnvelopeModel(ISpinDataProvider spinDataProvider)
        {
            _spinDataProvider = spinDataProvider;
            _spinDataProvider.SpinDataUpdated += Populate;
        }

        private void Populate()
        {
            // If a spin result has no envelope key, the values are reset as if there were no
            // envelope.
            if (_spinDataProvider.CurrentSpinResult.GameSpecificValues.ContainsKey(Wof3dValues.ENVELOPE))
            {
                var value = _spinDataProvider.CurrentSpinResult.GameSpecificValues[Wof3dValues.ENVELOPE];
                // The stored value is serialised and parsed again to turn whatever object the spin
                // data holds into the Envelope type; a null value counts as no envelope.
                var envelope = value != null ? JsonConvert.DeserializeObject<Slots.Wof3d.Envelope>(JsonConvert.SerializeObject(value)) : null;
                HasEnvelope = envelope != null;
                // Example: multiplier 3, no wild bonus and payout 1,500 give HasEnvelope true,
                // Multiplier 3, HasWildBonus false and Payout 1,500, which meets the CREDIT
                // condition.
                Multiplier = HasEnvelope ? envelope.result.multiplier : 0;
                HasWildBonus = HasEnvelope ? envelope.result.wildBonus : false;
                Payout = HasEnvelope ? envelope.payout : 0;
            }
            else
            {
                HasEnvelope = false;
                Multiplier = 0;
                HasWildBonus = false;
                Payout = 0;
            }
        }
    }
}
