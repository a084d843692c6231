/*
 * Plays a clip from an injected provider delegate as a one-shot on the shared sound effects
 * source, then completes. The delegate is called on every Execute, so each run may get a different
 * clip; Init must have run before Execute.
 */
namespace Raltero.Slots.Audio.Tasks
{
    using GameStates.SerializableConfig;
    using Raltero.Slots.Sequences;

    [SPKTask("PlayAudioClip")]
    public class PlayAudioClipTask : AbstractTask
    {
        private AudioClipProvider getAudioClip;
        private IAudioSource audioSource;

		public PlayAudioClipTask(AudioClipProvider audioProvider)
		{
			this.getAudioClip = audioProvider;
		}
        
        [Zenject.Inject]
        public void Init(IAudioSources audiosources)
        {
            audioSource = audiosources.SoundEffects;
        }

    	public override void Execute()
        {
    		audioSource.PlayOneShot(getAudioClip());
    		Complete();
    	}
    }
}
