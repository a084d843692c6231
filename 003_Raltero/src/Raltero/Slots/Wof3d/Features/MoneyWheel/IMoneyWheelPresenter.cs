/*
 * Takes the money wheel view through SetView.
 */
using Raltero.Slots.Wof3d.Features.MoneyWheel.View;
namespace Raltero.Slots.Wof3d.Features.MoneyWheel
{
    public interface IMoneyWheelPresenter
    {
        void SetView(IMoneyWheelView view);
    }
}
