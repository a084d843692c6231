/*
 * Sequence task that restores the standard reel animation config and completes in the same call.
 * The choice depends on the fastplay model at the moment Execute runs: FAST_PLAY when it reports
 * enabled, otherwise REGULAR.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.GameFeatures.Fastplay;
using Raltero.Slots.Reels.Models;
using Zenject;

namespace Raltero.Slots.GameFeatures.Anticipation.Tasks
{
    [SPKTask("SetStandardAnimationConfigTask")]
    public class SetStandardAnimationConfigTask : AbstractTask
    {
        private IReelsAnimationChanger _animationChanger;
        private IFastplayModel fastplayModel;

        [Inject]
        public void Init(IReelsAnimationChanger animationChanger, IFastplayModel fastplayModel)
        {
            _animationChanger = animationChanger;
            this.fastplayModel = fastplayModel;

        }
        public override void Execute()
        {
            if (fastplayModel.IsEnabled())
            {
                _animationChanger.ChangeAnimationConfig(ReelAnimationConfig.FAST_PLAY);
            }
            else
            {
                _animationChanger.ChangeAnimationConfig(ReelAnimationConfig.REGULAR);
            }
                
            Complete();
        }
    }
}
