/*
 * Read-only envelope result: presence, multiplier, wild bonus flag and payout.
 */
namespace Raltero.Slots.Wof3d.Features.Envelope.Model
{
    public interface IEnvelopeModel
    {
        int Multiplier { get; }
        bool HasWildBonus { get; }
        long Payout { get; }

        bool HasEnvelope { get; }
    }
}
