/*
 * Takes the prize wheel view through SetView.
 */
using Raltero.Slots.WofClassic.Features.PrizeWheel.Views;

namespace Raltero.Slots.WofClassic.Features.PrizeWheel
{
    public interface IPrizeWheelPresenter
    {
        void SetView(IPrizeWheelView view);
    }
}
