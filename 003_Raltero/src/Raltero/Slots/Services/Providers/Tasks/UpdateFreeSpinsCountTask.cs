/*
 * Sequence task that passes the current spin result to the free-spins model and completes
 * immediately, without waiting on any listener.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Navigation;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Zenject;

namespace Raltero.Slots.Services.Providers.Tasks
{
    [SPKTask("UpdateFreeSpinsCount")]
    public class UpdateFreeSpinsCountTask : AbstractTask
    {
        private IFreeSpinsModel _freeSpinsModel;
        private ISpinDataProvider _spinDataProvider;

        public UpdateFreeSpinsCountTask(IFreeSpinsModel freeSpinsModel, ISpinDataProvider spinDataProvider)
        {
            _freeSpinsModel = freeSpinsModel;
            _spinDataProvider = spinDataProvider;
        }

        public override void Execute()
        {
            // In FreeSpinsModel this call only raises Updated, which is how listeners get notified
            // when ShouldUpdateFromTask is set.
            _freeSpinsModel.UpdateFreeSpinsModel(_spinDataProvider.CurrentSpinResult);
            Complete();
        }
    }
}
