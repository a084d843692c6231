/*
 * Single entry point that spins the money wheel.
 */
namespace Raltero.Slots.Wof3d.Features.MoneyWheel
{
    public interface IMoneyWheelExecutor
    {
        void Spin();
    }
}
