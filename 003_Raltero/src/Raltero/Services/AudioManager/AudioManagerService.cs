/*
 * Forwards mixer-group lookups by name, such as the AudioChannels constants, to the Frame audio
 * manager given to the constructor.
 */
using Frame.AudioManager;
using UnityEngine.Audio;

namespace Raltero.Services.AudioManager {
    /// <summary>
    /// Exposes Frame.AudioManagerService usage
    /// </summary>
    public class AudioManagerService : IAudioManagerService {
        private readonly Frame.AudioManager.IAudioManagerService _audioManagerService;

        public AudioManagerService(Frame.AudioManager.IAudioManagerService audioManagerService) {
            _audioManagerService = audioManagerService;
        }

        /// <summary>
        /// Nothing is cached; the Frame service's result is returned as is.
        /// </summary>
        public AudioMixerGroup GetAudioMixerGroup(string groupName) {
            return _audioManagerService.GetAudioMixerGroup(groupName);
        }
    }
}
