/*
 * Volume and mute control for the whole mix or for one named AudioMixer group. Values are floats
 * under Normalized names, and the Switch methods return a bool.
 */
using UnityEngine.Audio;

namespace Frame.AudioManager {
	public interface IAudioManagerService {
		void Initialize();
		AudioMixerGroup GetAudioMixerGroup(string groupName);
		float GetVolumeNormalized();
		float GetVolumeGroupNormalized(string groupName);
		void SetVolumeNormalized(float value);
		void SetVolumeGroupNormalized(float value, string groupName);
		bool SwitchSound();
		bool SwitchGroup(string groupName);
		bool IsMuted();
		bool IsGroupMuted(string groupName);
		void Mute(bool value);
		void MuteGroup(bool value, string groupName);
	}
}
