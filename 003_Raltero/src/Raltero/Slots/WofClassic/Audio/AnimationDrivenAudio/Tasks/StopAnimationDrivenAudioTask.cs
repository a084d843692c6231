/*
 * Sequence task that stops the clip played by the shared animation-driven audio controller, then
 * completes in the same call.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.WofClassic.Audio.AnimationDrivenAudio.Tasks
{
    [SPKTask("StopAnimationDrivenAudio")]
    public class StopAnimationDrivenAudioTask : AbstractTask
    {
        private IAnimationDrivenAudioPlayerController _animationDrivenAudioPlayerController;

        public StopAnimationDrivenAudioTask(IAnimationDrivenAudioPlayerController animationDrivenAudioPlayerController)
        {
            _animationDrivenAudioPlayerController = animationDrivenAudioPlayerController;
        }

        public override void Execute()
        {
            _animationDrivenAudioPlayerController.StopAudioClip();
            // Completion is immediate, so the sequence moves on without waiting on the controller.
            Complete();
        }
    }
}
