/*
 * Entry points that spin the classic prize wheel or rotate it by a float delta.
 */
using Raltero.Slots.WofClassic.Features.PrizeWheel.Model;
using Raltero.Slots.WofClassic.Features.PrizeWheel.Views;

namespace Raltero.Slots.WofClassic.Features.PrizeWheel {
    public interface IPrizeWheelExecutor {
        void SpinPrizeWheel();
        void RotatePrizeWheel( float delta );
    }
}
