/*
 * Passes a fixed reel animation config, given as the task's single parameter, to the reels
 * animation changer when the task runs. It then completes at once, without waiting for the change
 * to take effect.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("SetReelAnimationConfig")]
    [SPKParameter("ReelAnimationConfig", typeof(ReelAnimationConfig), Index=0)]
    public class SetReelAnimationConfigTask : AbstractTask
    {
        private readonly ReelAnimationConfig _config;
        private readonly IReelsAnimationChanger _model;

        public SetReelAnimationConfigTask(ReelAnimationConfig config, IReelsAnimationChanger model)
        {
            _model = model;
            _config = config;
        }

        public override void Execute()
        {
            _model.ChangeAnimationConfig(_config);
            Complete();
        }
    }
}
