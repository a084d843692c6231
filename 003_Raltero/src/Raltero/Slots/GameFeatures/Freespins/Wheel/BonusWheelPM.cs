/*
 * Reads the awarded free spins and multiplier from the model's game-specific values and returns
 * them as an RSBonusValuesVO for the bonus wheel.
 */
using System;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.GameFeatures.Freespins.Wheel
{
    public class BonusWheelPM : IBonusWheelPM
    {
        IFreeSpinsModel _freeSpinsModel;

        [Inject]
        public void Init(IFreeSpinsModel freeSpinsModel)
        {
            _freeSpinsModel = freeSpinsModel;
        }

        public RSBonusValuesVO GetBonusValues()
        {
            var freeSpins = _freeSpinsModel.GameSpecificValues[FreespinsValues.freespins.ToString()];
            var multiplier = _freeSpinsModel.GameSpecificValues[Keypad.Freespins.Multiplier.FreespinsMultiplierValues.multiplier.ToString()];

            // Both values are required here; if either is null, it throws.
            if (freeSpins == null || multiplier == null)
            {
                throw new ArgumentException("[SpinBonusWheel] No free spins values. Probably running the task at the wrong moment.");
            }

            return new RSBonusValuesVO(
                Convert.ToInt32(freeSpins),
                Convert.ToInt32(multiplier));
        }
        
    }
}
