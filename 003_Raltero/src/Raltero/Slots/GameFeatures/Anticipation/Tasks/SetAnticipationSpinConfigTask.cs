/*
 * Sequence task that switches the reel animation changer to the ANTICIPATION config and completes
 * at once; SetStandardAnimationConfigTask switches back to the regular or fast-play config.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.GameFeatures.Anticipation.Tasks
{
    [SPKTask("SetAnticipationSpinConfig")]
    public class SetAnticipationSpinConfigTask : AbstractTask
    {
        private IReelsAnimationChanger _reelsAnimationChanger;

        [Inject]
        public void Init(IReelsAnimationChanger reelsAnimationChanger)
        {
            _reelsAnimationChanger = reelsAnimationChanger;
        }

        public override void Execute()
        {
            _reelsAnimationChanger.ChangeAnimationConfig(ReelAnimationConfig.ANTICIPATION);
            Complete();
        }
    }
}
