/*
 * Reads the free spins count and multiplier from the free spins model's game-specific values and
 * raises ShowRequested with both as integers for a view to display. The view calls NotifyCompleted
 * when its presentation ends, which raises Completed. Dispose drops every subscriber of both
 * events.
 */
using System;
using Raltero.Slots.Event;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.GameFeatures.Freespins
{
    public class FreeSpinsAwardedPM : IFreeSpinsAwardedPM, IFreeSpinsAwardedExecutor, IDisposable
    {
        public event Action<int, int> ShowRequested;
        public event Action Completed;

        private IFreeSpinsModel dataProvider;

        [Inject]
        public void Init(IFreeSpinsModel dataProvider)
        {
            this.dataProvider = dataProvider;
        }

        public void Show()
        {
            // Both values must be non-null. If either is null, the method returns without raising
            // ShowRequested.
            if (dataProvider.GameSpecificValues[FreespinsValues.freespins.ToString()] != null &&
                dataProvider.GameSpecificValues[Keypad.Freespins.Multiplier.FreespinsMultiplierValues.multiplier.ToString()] != null)
            {
                // Convert.ToInt32 accepts any boxed numeric or numeric string value. For example,
                // a stored long 10 becomes 10.
                var freeSpinsAwarded = Convert.ToInt32(dataProvider.GameSpecificValues[FreespinsValues.freespins.ToString()]);
                var freeSpinsMultiplier = Convert.ToInt32(dataProvider.GameSpecificValues[Keypad.Freespins.Multiplier.FreespinsMultiplierValues.multiplier.ToString()]);
                ShowRequested?.Invoke(freeSpinsAwarded, freeSpinsMultiplier);
            }
        }

        public void NotifyCompleted()
        {
            Completed?.Invoke();
        }

        public void Dispose()
        {
            ShowRequested = null;
            Completed = null;
        }
    }
}
