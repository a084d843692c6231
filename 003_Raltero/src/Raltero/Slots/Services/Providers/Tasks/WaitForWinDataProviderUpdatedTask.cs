/*
 * Sequence task that stays pending until the win data provider next raises WinDataUpdated, then
 * completes.
 */
using Raltero.Slots.GameStates;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Logging;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Animation;
using Raltero.Slots.Services.SceneInjection;
using Raltero.Slots.Services.SpinService.Data;
using Zenject;

namespace Raltero.Slots.Services.Providers.Tasks
{
    [SPKTask("WaitForWinDataProviderUpdated")]
    public class WaitForWinDataProviderUpdatedTask : AbstractTask
    {
        private IWinDataProvider _winDataProvider;

        public WaitForWinDataProviderUpdatedTask(IWinDataProvider winDataProvider)
        {
            _winDataProvider = winDataProvider;
        }

        public override void Execute()
        {
            // Only an update raised after Execute counts. One raised earlier is missed, and the
            // task waits for the next one.
            _winDataProvider.WinDataUpdated += OnWinDataUpdated;
        }

        private void OnWinDataUpdated()
        {
            // Unsubscribing first makes the task complete once, even if more updates follow.
            _winDataProvider.WinDataUpdated -= OnWinDataUpdated;
            Complete();
        }
    }
}
