/*
 * Routes the AudioSource on the same GameObject to the mixer group that the audio manager service
 * returns for the SFX channel. The group is looked up once, at injection. It is then assigned on
 * injection, Start and Reset. Before injection the field is still null, so an earlier call writes
 * null. Without an AudioSource, nothing happens.
 */
using Frame.AudioManager;
using UnityEngine;
using UnityEngine.Audio;
using Zenject;

namespace Raltero.Modules.Audio
{
    public class AddSFXMixerToAudioSource : MonoBehaviour
    {
        private AudioMixerGroup sfxAudioGroup;

        [Inject]
        public void Init(IAudioManagerService audioManagerService)
        {
            sfxAudioGroup = audioManagerService.GetAudioMixerGroup(AudioChannels.SFXAudioGroup);
            AddMixer();
        }

        private void Start()
        {
            AddMixer();
        }

        private void Reset()
        {
            AddMixer();
        }

        private void AddMixer()
        {
            var audioSource = GetComponent<AudioSource>();
            if (audioSource != null)
            {
                audioSource.outputAudioMixerGroup = sfxAudioGroup;
            }
        }
    }
}
