/*
 * Starts looping music and completes at once. The clip comes from a provider delegate passed to
 * the constructor and is fetched on each Execute, while the music source comes from injected audio
 * sources.
 */
namespace Raltero.Slots.WinPresentation.System.Tasks {

	using Raltero.Slots.Audio;
	using Raltero.Slots.Audio.Tasks;
	using Raltero.Slots.Sequences;
	using Zenject;

	public class PlayBGMTask : AbstractTask {
		AudioClipProvider getAudioClip;
		IAudioSource audioSource;

		public PlayBGMTask(AudioClipProvider audioProvider) {
			getAudioClip = audioProvider;
		}

		[Inject]
		public void Init(IAudioSources audiosources) {
			audioSource = audiosources.Music;
		}

		public override void Execute() {
			audioSource.loop = true;
			audioSource.clip = getAudioClip();
			audioSource.Play();
			Complete();
		}
	}
}
