/*
 * Keeps the money wheel outcome of the latest spin. The constructor subscribes to spin data
 * updates, and each update reads the money wheel entry from the spin result's game-specific
 * values. Index, Prize and Payout hold the wheel result, or -1, 0 and 0 when the spin had no
 * wheel.
 */
using System;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Wof3d.Features.MoneyWheel.Data;
using Newtonsoft.Json;

namespace Raltero.Slots.Wof3d.Features.MoneyWheel.Model
{
    public class MoneyWheelModel : IMoneyWheelModel
    {
        private readonly ISpinDataProvider _spinDataProvider;
        private readonly MoneyWheelConfiguration _moneyWheelConfiguration;

        public int Index { get; private set; }
        public long Prize { get; private set; }
        public long Payout { get; private set; }
        /// <summary>
        /// Comes from configuration, not from the spin result.
        /// </summary>
        public int NumberOfPrizesInWheel => _moneyWheelConfiguration.prizesCount;
        public bool HasMoneyWheel { get; private set; }

        public MoneyWheelModel(ISpinDataProvider spinDataProvider,
            MoneyWheelConfiguration moneyWheelConfiguration)
        {
            _spinDataProvider = spinDataProvider;
            _moneyWheelConfiguration = moneyWheelConfiguration;

            _spinDataProvider.SpinDataUpdated += Populate;
        }

        private void Populate()
        {
            // If the key is absent, the result is reset as if there were no wheel.
            if (_spinDataProvider.CurrentSpinResult.GameSpecificValues.ContainsKey(Wof3dValues.MONEY_WHEEL))
            {
                var moneyWheelJsonObject = _spinDataProvider.CurrentSpinResult
                    .GameSpecificValues[Wof3dValues.MONEY_WHEEL];
                // Serializing the raw value and then deserializing it as MoneyWheel turns whatever
                // object the dictionary holds into the typed model. A null entry is handled the
                // same way as a missing wheel.
                var moneyWheel = 
                    moneyWheelJsonObject == null ? 
                    null : 
                    JsonConvert.DeserializeObject<Raltero.Slots.Wof3d.MoneyWheel>(JsonConvert.SerializeObject(moneyWheelJsonObject));
                HasMoneyWheel = moneyWheel != null;
                Index = HasMoneyWheel ? moneyWheel.result.index : -1;
                Prize = HasMoneyWheel ? moneyWheel.result.prize : 0;
                Payout = HasMoneyWheel ? moneyWheel.payout : 0;
            }
            else
            {
                HasMoneyWheel = false;
                Index = -1;
                Prize = 0;
                Payout = 0;
            }
        }
    }
}
