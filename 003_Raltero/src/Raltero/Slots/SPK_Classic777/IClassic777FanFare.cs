/*
 * Decides for a pay line id whether to show a fanfare; coinParticle is passed by ref, so the call
 * may change it.
 */
namespace Raltero.Slots.SPK_Classic777
{
    public interface IClassic777FanFare {
        bool ShouldShowFaneFare(string payLineId, ref float coinParticle);
    }
}
