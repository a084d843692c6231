/*
 * Looks up an animation-driven audio entry by ID once, when the task is constructed, from the
 * configuration's audio list. On execution it plays that entry's clip as a one-shot, at the
 * entry's volume, on the shared animation-driven effects source, then completes.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.Audio.AnimationDrivenAudio.Task
{
    /// <summary>
    /// Command To play Animation Driven audio effect by ID.
    /// </summary>
    [SPKTask("PlayAnimationDrivenAudio")]
    [SPKParameter("audioId", typeof(string), Index = 0)]
    public class PlayAnimationDrivenAudioTask : AbstractTask
    {
        private readonly IAudioSources _audioSources;
        private readonly AnimationDrivenAudioVO _animationDrivenAudioVo;


        public PlayAnimationDrivenAudioTask(string audioId, AnimationDrivenAudioConfiguration configuration, IAudioSources audioSources)
        {
            _audioSources = audioSources;
            // The loop does not stop at the first match, so if two entries share the ID the later
            // one is kept; with no match the field stays null.
            foreach (AnimationDrivenAudioVO animationDrivenAudioVo in configuration.audios)
            {
                if (animationDrivenAudioVo.Id.Equals(audioId))
                {
                    _animationDrivenAudioVo = animationDrivenAudioVo;
                }
            }
        }

        public override void Execute()
        {
            // An unknown ID turns the task into a no-op, but it still calls Complete, so the
            // enclosing sequence moves on.
            if (_animationDrivenAudioVo != null)
            {
                _audioSources.AnimationDrivenSoundEffects.PlayOneShot(_animationDrivenAudioVo.AudioClip, _animationDrivenAudioVo.Volume);
            }
            
            Complete();
        }
    }
}
