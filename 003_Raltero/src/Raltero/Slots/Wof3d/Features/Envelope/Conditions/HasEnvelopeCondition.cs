/*
 * Passes when the current spin's envelope matches the configured bonus type, using the flags
 * EnvelopeModel fills from the spin data.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Wof3d.Features.Envelope.Model;

namespace Raltero.Slots.Wof3d.Features.Envelope.Conditions
{
    [SPKCondition("Wof3dHasEnvelope", false)]
    [SPKParameter("With bonus", typeof(EnvelopeBonusType), Index = 0)]
    public class HasEnvelopeCondition : ICondition
    {
        private EnvelopeBonusType _envelopeBonusType;
        private IEnvelopeModel _envelopeModel;

        public HasEnvelopeCondition(EnvelopeBonusType envelopeBonusType, IEnvelopeModel envelopeModel)
        {
            _envelopeBonusType = envelopeBonusType;
            _envelopeModel = envelopeModel;
        }

        public bool isMet()
        {
            // ANY needs only an envelope; CREDIT needs one without a wild bonus and WILD_BONUSES
            // one with it. So an envelope with a wild bonus meets ANY and WILD_BONUSES but not
            // CREDIT, and any other enum value is never met.
            switch (_envelopeBonusType)
            {
                case EnvelopeBonusType.ANY:
                    return _envelopeModel.HasEnvelope;
                case EnvelopeBonusType.CREDIT:
                    return _envelopeModel.HasEnvelope && !_envelopeModel.HasWildBonus;
                case EnvelopeBonusType.WILD_BONUSES:
                    return _envelopeModel.HasEnvelope && _envelopeModel.HasWildBonus;
            }
            return false;
        }
    }
}
