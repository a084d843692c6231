/*
 * A sequence task, registered as "Wof10xStopAnimationDrivenAudio", that stops the clip held by the
 * animation-driven audio player controller. It then completes in the same call, so the sequence
 * moves on without waiting for any fade or callback.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Audio.AudioSourceVolumeController;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.Wof10x.Audio.AnimationDrivenAudio.Tasks
{
    [SPKTask("Wof10xStopAnimationDrivenAudio")]
    public class Wof2x4xStopAnimationDrivenAudioTask : AbstractTask
    {
        private readonly IAnimationDrivenAudioPlayerController _animationDrivenAudioPlayerController;
        public Wof2x4xStopAnimationDrivenAudioTask(IAnimationDrivenAudioPlayerController animationDrivenAudioPlayerController)
        {
            _animationDrivenAudioPlayerController = animationDrivenAudioPlayerController;
        }

        public override void Execute()
        {
            _animationDrivenAudioPlayerController.StopAudioClip();
            Complete();
        }
    }
}
