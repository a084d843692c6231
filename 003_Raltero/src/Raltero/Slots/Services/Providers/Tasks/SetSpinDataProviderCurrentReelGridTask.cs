/*
 * Sequence task that writes a fixed reel grid id, given as its first parameter, into the spin data
 * provider and completes at once.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;
using Raltero.Slots.Services.Navigation;
using Raltero.Slots.GameStates;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.Services.Providers.Tasks
{
    [SPKTask("SetSpinDataProviderCurrentReelGrid")]
    [SPKParameter("Reel Grid ID", typeof(string), Index = 0)]
    public class SetSpinDataProviderCurrentReelGridTask : AbstractTask
    {
        private string _reelGridId;
        private ISpinDataProvider _spinDataProvider;

        public SetSpinDataProviderCurrentReelGridTask(string reelGridId, ISpinDataProvider spinDataProvider)
        {
            _reelGridId = reelGridId;
            _spinDataProvider = spinDataProvider;
        }

        public override void Execute()
        {
            // The value lasts only until the next spin result, which replaces it with that
            // result's ReelGridId.
            _spinDataProvider.CurrentReelGridId = _reelGridId;
            Complete();
        }
    }
}
