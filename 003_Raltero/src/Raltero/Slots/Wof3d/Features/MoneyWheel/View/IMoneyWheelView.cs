/*
 * Spins the money wheel to an index out of prizesCount.
 */
namespace Raltero.Slots.Wof3d.Features.MoneyWheel.View
{
    public interface IMoneyWheelView
    {
        void Spin(int index, int prizesCount);
    }
}
