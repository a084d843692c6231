/*
 * A sequence condition that is met when the money wheel model recorded a wheel in the spin result
 * at its last spin data update.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Wof3d.Features.MoneyWheel.Model;
using Newtonsoft.Json.Linq;

namespace Raltero.Slots.Wof3d.Features.MoneyWheel.Conditions
{
    [SPKCondition("Wof3dHasMoneyWheelPrize", false)]
    public class HasMoneyWheelPrizeCondition : ICondition
    {
        private readonly IMoneyWheelModel _moneyWheelModel;

        public HasMoneyWheelPrizeCondition(IMoneyWheelModel moneyWheelModel)
        {
            _moneyWheelModel = moneyWheelModel;
        }

        public bool isMet()
        {
            return _moneyWheelModel.HasMoneyWheel;
        }
    }
}
