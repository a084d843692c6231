/*
 * Sequence task that hands its configured string to the reels animation changer and completes in
 * the same call.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Tasks
{
    [SPKTask("SetReelAnimationConfigString")]
    [SPKParameter("ReelAnimationConfig", typeof(string), Index = 0)]
    public class SetReelAnimationConfigStringTask : AbstractTask
    {
        private readonly string _config;
        private readonly IReelsAnimationChanger _model;

        public SetReelAnimationConfigStringTask(string config, IReelsAnimationChanger model)
        {
            _model = model;
            _config = config;
        }

        public override void Execute()
        {
            _model.ChangeAnimationConfig(_config);
            // Completion does not wait for any reel animation to use the new config.
            Complete();
        }
    }
}
