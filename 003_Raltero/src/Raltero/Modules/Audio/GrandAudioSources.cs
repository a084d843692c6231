/*
 * Extends the library's AudioSources, built for the SFX channel, with two extra sources. One is
 * routed to the music mixer group and one to the SFX group. Both groups are looked up by name
 * through the service, once, in the constructor, and the two sources never change afterwards.
 */
using Frame.AudioManager;
using UnityEngine;
using UnityEngine.Audio;

namespace Raltero.Modules.Audio
{
    public class GrandAudioSources : AudioSources
    {
        private readonly AudioMixerGroup _musicChannel;
        private readonly AudioMixerGroup _sfxChannel;

        public AudioSource SoundEffects { get; }
        public AudioSource Music { get; }
        
        public GrandAudioSources(AudioSourceCreationMethod createAudioSource, IAudioManagerService service) : base(createAudioSource, service, AudioChannels.SFXAudioGroup)
        {
            _musicChannel = service.GetAudioMixerGroup(AudioChannels.MusicAudioGroup);
            _sfxChannel = service.GetAudioMixerGroup(AudioChannels.SFXAudioGroup);
            Music = GetIndependentAudioSource(_musicChannel);
            SoundEffects = GetIndependentAudioSource(_sfxChannel);
        }
    }
}
