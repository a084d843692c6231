/*
 * Reads the free spins multiplier from the free spins model's game specific values only when Show
 * is called, then raises it for the view. Hide only raises the hide event. Nothing is sent on
 * model updates, so the shown value changes only when the executor calls Show again.
 */
using System;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.Keypad.Freespins.Multiplier
{
    public class AllWinMultiplierPM : IAllWinMultiplierPM, IAllWinMultiplierExecutor, IDisposable
    {
        public event Action<int> ShowMultiplier;
        public event Action HideMultiplier;

        private IFreeSpinsModel provider;

        [Inject]
        public void Init(IFreeSpinsModel provider)
        {
            this.provider = provider;
        }

        public void Hide()
        {
            HideMultiplier?.Invoke();
        }

        public void Show()
        {
            // The multiplier key is checked before the indexer is used; a missing key or a
            // null value shows nothing.
            if (provider.GameSpecificValues.ContainsKey(FreespinsMultiplierValues.multiplier.ToString())
                && provider.GameSpecificValues[FreespinsMultiplierValues.multiplier.ToString()] != null)
            {
                // Convert.ToInt32 rounds a fractional number to the nearest even integer, so 2.5
                // gives 2 and 3.5 gives 4. A value it cannot convert throws.
                int value = Convert.ToInt32(provider.GameSpecificValues[FreespinsMultiplierValues.multiplier.ToString()]);
                ShowMultiplier?.Invoke(value);
            }
        }

        public void Dispose()
        {
            ShowMultiplier = null;
            HideMultiplier = null;
        }
    }
}
