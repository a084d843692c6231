/*
 * Declares a lookup of an AudioMixerGroup by group name.
 */
using UnityEngine.Audio;

namespace Raltero.Services.AudioManager {
  public interface IAudioManagerService {
    AudioMixerGroup GetAudioMixerGroup(string groupName);
  }
}
