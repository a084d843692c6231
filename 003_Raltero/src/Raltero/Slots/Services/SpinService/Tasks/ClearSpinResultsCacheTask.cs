/*
 * Sequence task that clears the spin service's result cache and completes at once, in the same
 * call.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Services.SpinService.Tasks
{
    [SPKTask("ClearSpinResultsCache", Description = "Clear spin results cache (free spins data are usually cached)")]
    public class ClearSpinResultsCacheTask : AbstractTask
    {
        private ISpinService _spinService;

        public ClearSpinResultsCacheTask(ISpinService spinService)
        {
            _spinService = spinService;
        }

        public override void Execute()
        {
            _spinService.ClearSpinResultCache();
            // The task completes as soon as the clear call returns.
            Complete();
        }
    }
}
