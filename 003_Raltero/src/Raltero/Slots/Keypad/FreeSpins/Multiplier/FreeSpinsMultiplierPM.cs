/*
 * Sends the free spins multiplier to listeners each time the free spins model reports an update,
 * reading it from the game specific values. An update without the key, or with a null value,
 * raises nothing, so the view keeps its last number.
 */
using System;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.Keypad.Freespins.Multiplier
{
    public class FreeSpinsMultiplierPM : IFreeSpinsMultiplierPM, IDisposable
    {
        public event Action<int> ShowMultiplier;

        private IFreeSpinsModel provider;

        #region IMPLEMENTED METHODS

        [Inject]
        public void Init(IFreeSpinsModel freeSpinsDataProvider)
        {
            provider = freeSpinsDataProvider;
            provider.Updated += OnUpdated;
        }

        public void OnUpdated()
        {
            if (provider.GameSpecificValues.ContainsKey(FreespinsMultiplierValues.multiplier.ToString()) && provider.GameSpecificValues[FreespinsMultiplierValues.multiplier.ToString()] != null)
            {
                // Convert.ToInt32 rounds a fractional number to the nearest even integer and
                // throws on a value it cannot convert.
                var value = Convert.ToInt32(provider.GameSpecificValues[FreespinsMultiplierValues.multiplier.ToString()]);
                ShowMultiplier?.Invoke(value);
            }
        }

        #endregion
        
        public void Dispose()
        {
            provider.Updated -= OnUpdated;
            ShowMultiplier = null;
        }
    }
}
