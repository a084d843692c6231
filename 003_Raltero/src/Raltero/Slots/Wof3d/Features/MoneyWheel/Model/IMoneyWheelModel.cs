/*
 * Read-only money wheel result: presence, index, prize, payout and number of prizes in the wheel.
 */
namespace Raltero.Slots.Wof3d.Features.MoneyWheel.Model
{
    public interface IMoneyWheelModel
    {
        int Index { get; }
        long Prize { get; }
        long Payout { get; }

        bool HasMoneyWheel { get; }
        int NumberOfPrizesInWheel { get; }
    }
}
