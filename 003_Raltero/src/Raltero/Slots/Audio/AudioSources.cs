/*
 * Owns the audio sources the slot plays through. It creates each one with an injected factory
 * delegate, routes it to the music or SFX mixer group, and tracks it in a set so Dispose can tear
 * all of them down. The six named sources are built in the constructor; more can be requested and
 * released at runtime through GetIndependentAudioSource and RemoveAudioSource.
 */
using System;
using System.Collections.Generic;
using Raltero.Services.AudioManager;
using UnityEngine.Audio;

namespace Raltero.Slots.Audio
{
    public class AudioSources : IAudioSources, IDisposable
    {
        private readonly AudioSourceCreationMethod CreateAudioSource;

        public IAudioSource SoundEffects { get; private set; }
        public IAudioSource AnimationDrivenSoundEffects { get; private set; }
        public IAudioSource Music { get; private set; }
        public IAudioSource AnimationDrivenSoundMusic { get; private set; }
        public IAudioSource AnimationDrivenSoundSecondaryMusic { get; private set; }
        public IAudioSource SymbolsSFX { get; private set; }
        private HashSet<IAudioSource> _activeAudiosources = new HashSet<IAudioSource>();  
        private readonly IAudioManagerService _service;
        private AudioMixerGroup _musicChannel;
        private AudioMixerGroup _sfxChannel;

        public AudioSources(AudioSourceCreationMethod CreateAudioSource, IAudioManagerService service = null)
        {
            this.CreateAudioSource = CreateAudioSource;
            // The mixer groups are resolved before any source is created; without a service both
            // channels stay null, and every source gets a null output.
            if (service != null)
            {
                _service = service;
                _musicChannel = service.GetAudioMixerGroup(AudioChannels.MusicAudioGroup);
                _sfxChannel = service.GetAudioMixerGroup(AudioChannels.SFXAudioGroup);
            }

            Music = GetIndependentAudioSource(_musicChannel);
            AnimationDrivenSoundEffects = GetIndependentAudioSource(_sfxChannel);
            AnimationDrivenSoundMusic = GetIndependentAudioSource(_musicChannel);
            AnimationDrivenSoundSecondaryMusic = GetIndependentAudioSource(_musicChannel);
            SoundEffects = GetIndependentAudioSource(_sfxChannel);
            SymbolsSFX = GetIndependentAudioSource(_sfxChannel);
        }

        /// <summary>
        /// A null channel falls back to the SFX group, so a music source also ends up on SFX if the
        /// music group lookup returned null. Each created source is recorded for later disposal.
        /// </summary>
        public IAudioSource GetIndependentAudioSource(AudioMixerGroup channel = null)
        {
            IAudioSource audioSource = this.CreateAudioSource();
            audioSource.output = channel == null ? _sfxChannel : channel;
            _activeAudiosources.Add(audioSource);
            return audioSource;
        }

        public void RemoveAudioSource(IAudioSource audioSource)
        {
            _activeAudiosources.Remove(audioSource);
            audioSource.Dispose();
        }

        /// <summary>
        /// Disposes every source still tracked, including the six named ones, then empties the set;
        /// sources already passed to RemoveAudioSource are no longer in the set and are not
        /// disposed again.
        /// </summary>
        public void Dispose()
        {
            foreach (var audioSource in _activeAudiosources)
            {
                audioSource.Dispose();
            }
            
            _activeAudiosources.Clear();
        }
    }
}
