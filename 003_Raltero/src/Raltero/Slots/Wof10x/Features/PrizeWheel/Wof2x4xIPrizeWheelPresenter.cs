/*
 * Takes the prize wheel view through SetView.
 */
using Raltero.Slots.Wof10x.Features.PrizeWheel.Views;

namespace Raltero.Slots.Wof10x.Features.PrizeWheel
{
    public interface Wof2x4xIPrizeWheelPresenter
    {
        void SetView(Wof2x4xIPrizeWheelView view);
    }
}
