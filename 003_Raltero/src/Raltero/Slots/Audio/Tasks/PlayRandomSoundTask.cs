/*
 * Plays a random member of enum T as a sound: a value is picked uniformly from the enum's values,
 * mapped to a clip by the audio clip model, and played once on the sound effects source.
 */
namespace Raltero.Slots.Audio.Tasks
{
    using System;
    
    using Raltero.Slots.Logging;
    using Raltero.Slots.Sequences;

    public class PlayRandomSoundTask<T> : AbstractTask where T : struct, IConvertible
    {

        private IAudioClipModel _audioClipModel;
        private IAudioSource _audioSource;

        public PlayRandomSoundTask()
        {
            // The generic constraints allow any IConvertible struct, so the enum requirement is
            // checked at runtime when the task is created.
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }
        }
        
        [Zenject.Inject]
        public void Init(IAudioClipModel audioModel, IAudioSources audioSources)
        {
            this._audioClipModel = audioModel;
            this._audioSource = audioSources.SoundEffects;
        }

        public override void Execute()
        {
            var values = Enum.GetValues(typeof(T));
            // Example: an enum with three values gives index 0, 1 or 2, since the upper bound is
            // excluded.
            var random = UnityEngine.Random.Range(0, values.Length);
            _audioSource.PlayOneShot(_audioClipModel.GetAudioClip(values.GetValue(random) as Enum));
            Complete();
        }
    }   
}
