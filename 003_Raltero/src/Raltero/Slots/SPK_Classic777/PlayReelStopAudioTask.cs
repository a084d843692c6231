/*
 * Sequence task that plays a configured clip once on the sound-effects source and completes
 * immediately.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.SPK_Classic777
{
	[SPKTask("PlayReelStopAudio")]
	[SPKParameter("audioIdStop", typeof(string), Index = 0)]

	public class PlayReelStopAudioTask : AbstractTask
	{
		private readonly IAudioSources _audioSources;
		private readonly AnimationDrivenAudioVO _stopAudioVo;

		public PlayReelStopAudioTask(string audioStop, AnimationDrivenAudioConfiguration configuration, IAudioSources audioSources)
		{
			_audioSources = audioSources;

			// The clip is chosen once by ID. If several entries match, the last one wins; if none
			// match, the field keeps its default.
			foreach (var audio in configuration.audios)
			{
				if (audio.Id.Equals(audioStop))
				{
					_stopAudioVo = audio;
				}
			}
		}

		public override void Execute()
		{
			_audioSources.SoundEffects.PlayOneShot(_stopAudioVo.AudioClip, _stopAudioVo.Volume);
			Complete();
		}
	}
}
