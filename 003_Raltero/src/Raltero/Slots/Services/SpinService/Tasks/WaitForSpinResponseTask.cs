/*
 * Sequence task that completes the first time the spin data provider reports updated data after
 * the task starts.
 */
using Zenject;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.Services.SpinService.Tasks
{
    [SPKTask("WaitForSpinResponse")]
    public class WaitForSpinResponseTask : AbstractTask
    {
        private ISpinDataProvider spinDataProvider;

        [Inject]
        public void Init(ISpinDataProvider spinDataProvider)
        {
            this.spinDataProvider = spinDataProvider;
        }

        public override void Execute()
        {
            // An update raised before Execute is not observed, so the task waits for the next one.
            spinDataProvider.SpinDataUpdated += OnSpinDataUpdated;
        }

        public void OnSpinDataUpdated()
        {
            spinDataProvider.SpinDataUpdated -= OnSpinDataUpdated;
            Complete();
        }
    }
}
