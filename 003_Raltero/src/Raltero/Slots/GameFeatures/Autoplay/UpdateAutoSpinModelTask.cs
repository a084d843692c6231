/*
 * Sequence task that records one spin start on the auto spin model, which decrements any remaining
 * count, then completes synchronously without waiting.
 */
using Raltero.Modules.Games;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.GameFeatures.Autoplay
{
    [SPKTask("UpdateAutoSpinModel")]
    public class UpdateAutoSpinModelTask : AbstractTask
    {
        private IAutoSpinModel autoplayModel;

        [Inject]
        public void Init(IAutoSpinModel autoplay)
        {
            autoplayModel = autoplay;
        }
        
        override public void Execute()
        {
            autoplayModel.SpinStarted();
            Complete();
        }
    }
}
