/*
 * Entry points that spin the prize wheel or rotate it by a float delta.
 */
using Raltero.Slots.Wof10x.Features.PrizeWheel.Model;
using Raltero.Slots.Wof10x.Features.PrizeWheel.Views;

namespace Raltero.Slots.Wof10x.Features.PrizeWheel {
    public interface Wof2x4xIPrizeWheelExecutor {
        void SpinPrizeWheel();
        void RotatePrizeWheel( float delta );
    }
}
