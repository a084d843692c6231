/*
 * Maps string Ids to configured clips and volumes and drives playback through the IAudioSources
 * provider. Playback covers one-shot and looping effects on one shared effects source, looping
 * main and secondary music, and per-Id independent loops on sources created on demand. The Id
 * table is filled from the configuration asset at construction and can grow through
 * AddAnimationDrivenFeatureAudio; in both cases the first entry for an Id wins. A music volume
 * change is applied as a multiplier of the ConfiguredVolume stored when that track started. An
 * unknown Id logs an error and falls back to a null clip and zero volume.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Logging;
using UnityEngine;

namespace Raltero.Slots.Audio
{
    public class AnimationDrivenAudioPlayerController : IAnimationDrivenAudioPlayerController, IAddFeatureAudio
    {
        #region Private Fields

        private readonly IAudioSources _audioSources;
        private readonly Dictionary<string, AnimationDrivenAudioVO> _audioVos = new Dictionary<string, AnimationDrivenAudioVO>();
        /// <summary>
        /// Maps each Id to the one source playing its independent loop. The source is handed back
        /// to IAudioSources when the loop is stopped.
        /// </summary>
        private readonly Dictionary<string, IAudioSource> _independentAudioSources = new Dictionary<string, IAudioSource>();

        #endregion Private Fields


        #region Public Methods

        /// <summary>
        /// It starts with an empty handler, so it can be invoked without a null check.
        /// </summary>
        public event Action<float> MusicStarted = f => { };

        public AnimationDrivenAudioPlayerController(AnimationDrivenAudioConfiguration configuration, IAudioSources audioSources)
        {
            _audioSources = audioSources;
            foreach (var audioVo in configuration.audios)
            {
                // A duplicate Id in the asset is skipped rather than throwing, so the first entry
                // is kept.
                if (!_audioVos.ContainsKey(audioVo.Id))
                {
                    _audioVos.Add(audioVo.Id, audioVo);
                }
            }
        }

        public void PlayOneShotClip(string id)
        {
            // An unknown Id is ignored silently here. The other play methods log an error through
            // GetAudioClip and GetVolume instead.
            if (_audioVos.ContainsKey(id))
            {
                _audioSources.AnimationDrivenSoundEffects.PlayOneShot(GetAudioClip(id), GetVolume(id));
            }
        }

        public void StopAudioClip()
        {
            // Restores the volume and loop flag that PlayAudioClipLoop changed on this shared
            // source, then clears its clip.
            _audioSources.AnimationDrivenSoundEffects.volume = 1;
            _audioSources.AnimationDrivenSoundEffects.loop = false;
            _audioSources.AnimationDrivenSoundEffects.Stop();
            _audioSources.AnimationDrivenSoundEffects.clip = null;
        }

        public void PlayAudioClipLoop(string id)
        {
            // This volume stays on the shared source until StopAudioClip resets it to 1.
            _audioSources.AnimationDrivenSoundEffects.volume = GetVolume(id);
            _audioSources.AnimationDrivenSoundEffects.PlayLoop(GetAudioClip(id), 0);
        }

        public void PlayIndependentAudioClipLoop(string id)
        {
            // A second request for an Id that is already playing is refused with a warning, so
            // each Id has at most one independent source.
            if (!_independentAudioSources.ContainsKey(id))
            {
                // Each loop gets a fresh source from IAudioSources. StopIndependentAudioClipLoop
                // or StopAllIndependentAudioClipLoops returns it.
                var audioSource = _audioSources.GetIndependentAudioSource();
                _independentAudioSources.Add(id, audioSource);
                audioSource.volume = GetVolume(id);
                audioSource.PlayLoop(GetAudioClip(id), 0);
            }
            else
            {
                Log.WARNING("The audio clip with id " + id + " is already playing.");
            }
        }

        public void StopIndependentAudioClipLoop(string id)
        {
            if (!_independentAudioSources.ContainsKey(id))
            {
                Log.WARNING("The audio clip with id " + id + " is not playing therefore cannot stop it.");
                return;
            }

            var audioSource = _independentAudioSources[id];
            _independentAudioSources.Remove(id);
            audioSource.Stop();
            _audioSources.RemoveAudioSource(audioSource);
        }

        public void StopAllIndependentAudioClipLoops()
        {
            // The dictionary is not modified during the loop and is cleared only afterwards,
            // because removing entries inside a foreach would throw.
            foreach (var kvp in _independentAudioSources)
            {
                kvp.Value.Stop();
                _audioSources.RemoveAudioSource(kvp.Value);
            }
            _independentAudioSources.Clear();
        }

        public float PlayMusic(string id)
        {
            // ConfiguredVolume is stored so ChangeMusicVolume can scale from it later.
            _audioSources.AnimationDrivenSoundMusic.ConfiguredVolume = GetVolume(id);
            _audioSources.AnimationDrivenSoundMusic.clip = GetAudioClip(id);
            _audioSources.AnimationDrivenSoundMusic.volume = GetVolume(id);
            _audioSources.AnimationDrivenSoundMusic.loop = true;
            _audioSources.AnimationDrivenSoundMusic.Play();
            // The player component stores this returned value in MusicVolume.
            return GetVolume(id);
        }

        public void PlayMusicWithoutChangingVolume(string id)
        {
            // Unlike PlayMusic, this keeps the source's current volume. A later ChangeMusicVolume
            // still scales from the new ConfiguredVolume.
            _audioSources.AnimationDrivenSoundMusic.ConfiguredVolume = GetVolume(id);
            _audioSources.AnimationDrivenSoundMusic.clip = GetAudioClip(id);
            _audioSources.AnimationDrivenSoundMusic.loop = true;
            _audioSources.AnimationDrivenSoundMusic.Play();
        }

        public void StopMusic()
        {
            // Clears the loop flag and stops playback, but leaves the clip and volume for the next
            // Play.
            _audioSources.AnimationDrivenSoundMusic.loop = false;
            _audioSources.AnimationDrivenSoundMusic.Stop();
        }

        public float PlaySecondaryMusic(string id)
        {
            _audioSources.AnimationDrivenSoundSecondaryMusic.ConfiguredVolume = GetVolume(id);
            _audioSources.AnimationDrivenSoundSecondaryMusic.clip = GetAudioClip(id);
            _audioSources.AnimationDrivenSoundSecondaryMusic.volume = GetVolume(id);
            _audioSources.AnimationDrivenSoundSecondaryMusic.loop = true;
            _audioSources.AnimationDrivenSoundSecondaryMusic.Play();
            return GetVolume(id);
        }

        public void StopSecondaryMusic()
        {
            _audioSources.AnimationDrivenSoundSecondaryMusic.loop = false;
            _audioSources.AnimationDrivenSoundSecondaryMusic.Stop();
        }

        #endregion Public Methods


        #region Private Methods

        private AudioClip GetAudioClip(string id)
        {
            // An unknown Id logs an error and returns null, and the calling play method continues
            // with no clip.
            if (!_audioVos.ContainsKey(id))
            {
                UnityEngine.Debug.LogError("The audio with id " + id + " is not configured.");
                return null;
            }

            return _audioVos[id].AudioClip;
        }

        private float GetVolume(string id)
        {
            if (!_audioVos.ContainsKey(id))
            {
                UnityEngine.Debug.LogError("The audio with id " + id + " is not configured.");
                // An unknown Id gets zero volume, so a source given this value is silent.
                return 0;
            }

            return _audioVos[id].Volume;
        }

        #endregion Private Methods


        #region IAnimationDrivenAudioPlayerController implementation

        public void ChangeMusicVolume(float newVolume)
        {
            // Example: a ConfiguredVolume of 0.8 and a newVolume of 0.5 give a source volume of
            // 0.4.
            _audioSources.AnimationDrivenSoundMusic.volume = _audioSources.AnimationDrivenSoundMusic.ConfiguredVolume * newVolume;
        }

        public void ChangeSecondaryMusicVolume(float newVolume)
        {
            _audioSources.AnimationDrivenSoundSecondaryMusic.volume = _audioSources.AnimationDrivenSoundSecondaryMusic.ConfiguredVolume * newVolume;
        }

        /// <summary>
        /// Adds entries after construction. An Id that is already present, from the asset or an
        /// earlier call, keeps its existing entry.
        /// </summary>
        public void AddAnimationDrivenFeatureAudio(AnimationDrivenAudioVO audio)
        {
            if (!_audioVos.ContainsKey(audio.Id))
            {
                _audioVos.Add(audio.Id, audio);
            }
        }

        #endregion
    }
}
