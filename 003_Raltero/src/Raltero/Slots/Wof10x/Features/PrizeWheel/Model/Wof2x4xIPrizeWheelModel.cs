/*
 * Prize wheel state: remaining and total prizes, current spin and multiplier, total win and number
 * of wheel prizes; DispatchNextPrizeWheelSpin returns the next spin.
 */
namespace Raltero.Slots.Wof10x.Features.PrizeWheel.Model
{
    public interface Wof2x4xIPrizeWheelModel
    {
        int PrizesRemaining { get; }
        PrizeWheelSpin CurrentPrizeWheelSpin { get; }
        int CurrentMultiplier { get; }
        int TotalPrizes { get; }
        long TotalWin { get; }
        int NumberOfWheelPrizes { get; }

        PrizeWheelSpin DispatchNextPrizeWheelSpin();
    }
}
