/*
 * Reads the free spins running total win from the model's game-specific values and raises
 * ShowRequested with it. If the key is absent or its value is null, it logs an error and sends 0
 * instead. A view calls NotifyCompleted to raise Completed, and Dispose clears both events.
 */
using System;
using Raltero.Slots.Event;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Logging;
using Zenject;

namespace Raltero.Slots.GameFeatures.Freespins
{
    public class FreeSpinsRewardPM : IFreeSpinsRewardPM, IFreeSpinsRewardExecutor, IDisposable
    {

        public event Action<long> ShowRequested;
        public event Action Completed;

        private IFreeSpinsModel dataProvider;

        [Inject]
        public void Init(IFreeSpinsModel dataProvider)
        {
            this.dataProvider = dataProvider;
        }

        public void Show()
        {
            var keyName = FreespinsValues.runningTotalWin.ToString();
            var value = 0L;

            if (dataProvider.GameSpecificValues.ContainsKey(keyName) && dataProvider.GameSpecificValues[keyName] != null)
            {
                // The direct cast unboxes, so the stored object must be exactly a long. A boxed
                // int or any other type throws InvalidCastException.
                value = (long)dataProvider.GameSpecificValues[keyName];
            }
            else
            {
                Log.ERROR("FreeSpinsRewardPM.Show > DataProvider.GameSpecificValues doesn't contain value for key {0}", keyName);
            }

            // ShowRequested fires on both paths and carries 0 when the value was missing.
            ShowRequested?.Invoke(value);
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
