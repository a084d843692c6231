/*
 * Routes the AudioSource on the same GameObject to an audio mixer group, which the optional audio
 * manager looks up by the channel string when Start runs. Construct can supply the source and
 * channel first, replacing the serialized values.
 */
using Raltero.Services.AudioManager;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Audio
{
    [RequireComponent(typeof(AudioSource))]
    public class AudioSourceInit : MonoBehaviour
    {
        [SerializeField] private string channel = "Music";

        private AudioSource audioSource;
        private IAudioManagerService audioManager;

        [Inject]
        public void Inject([InjectOptional] IAudioManagerService audioManager)
        {
            this.audioManager = audioManager;
        }

        public void Construct(AudioSource audioSource, string channel)
        {
            this.audioSource = audioSource;
            this.channel = channel;
        }

        public void Start()
        {
            if (audioSource == null)
            {
                audioSource = GetComponent<AudioSource>();
            }
            
            // With no audio manager bound, the optional injection leaves it null, and the source
            // keeps whatever output group it already had.
            if (audioSource != null && audioManager != null)
            {
                InitAudioSource();
            }
        }

        private void InitAudioSource()
        {
            audioSource.outputAudioMixerGroup = audioManager.GetAudioMixerGroup(channel);
        }
    }
}
