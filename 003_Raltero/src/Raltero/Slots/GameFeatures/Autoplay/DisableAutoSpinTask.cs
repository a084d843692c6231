/*
 * Sequence task that cancels any running auto spins and completes synchronously; with no spins
 * left the cancel call changes nothing and reports nothing.
 */
using Raltero.Modules.Games;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.GameFeatures.Autoplay
{
    [SPKTask("DisableAutoSpin")]
    public class DisableAutoSpinTask : AbstractTask
    {
        private IAutoSpinModel autoplayModel;

        [Inject]
        public void Init(IAutoSpinModel autoplay)
        {
            autoplayModel = autoplay;
        }
        
        override public void Execute()
        {
            autoplayModel.CancelAutoSpins();
            Complete();
        }
    }
}
