/*
 * Plays one looping track on the Music source from GrandAudioSources and picks its clip by theme
 * from the injected entries. Volume is faded with a FloatTween kept in _mainSoundFade, which Tick
 * advances by the frame time. PlayMusic loads a clip through the asset service only when the
 * source has none or holds one with another name. It then starts playback and fades up to 1.
 * StopMusic fades down to 0, and the fade-out handler stops the source.
 */
using System;
using System.Linq;
using Between.Unity;
using Frame.AssetLoading;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Audio
{
    public class MusicController : IMusicController, ITickable
    {
        [Serializable] 
        public class MusicEntry
        {
            public MusicTheme theme;
            public string soundName;
        }

        private FloatTween _mainSoundFade;
        private readonly AudioSource _mainMusic;
        private readonly IAssetLoadingService _assetLoadingService;
        private readonly MusicEntry[] _musicEntries;
        
        public MusicController(GrandAudioSources audioSources, IAssetLoadingService assetLoadingService, MusicEntry[] musicEntries)
        {
            _mainMusic = audioSources.Music;
            _musicEntries = musicEntries;
            _assetLoadingService = assetLoadingService;
            _mainMusic.loop = true;
        }

        public void StopMusic()
        {
            var initialVolume = _mainMusic.volume;
            // The third argument is twice the current volume: 2 from volume 1 and 1 from volume
            // 0.5. A partial fade-out therefore gets a proportionally smaller value.
            _mainSoundFade = new FloatTween(initialVolume, 0, 2 * initialVolume);
            _mainSoundFade.Completed += OnFadeOutCompleted;
            _mainSoundFade.ValueUpdated += UpdateMusicVolume;
        }

        private void UpdateMusicVolume(float volume)
        {
            _mainMusic.volume = volume;
        }

        /// <summary>
        /// Unsubscribes and clears the tween so Tick stops advancing it, then forces the volume to
        /// exactly 0 before stopping playback.
        /// </summary>
        private void OnFadeOutCompleted(float obj)
        {
            _mainSoundFade.Completed -= OnFadeOutCompleted;
            _mainSoundFade.ValueUpdated -= UpdateMusicVolume;
            _mainSoundFade = null;
            _mainMusic.volume = 0f;
            _mainMusic.Stop();
        }

        public void PlayMusic(MusicTheme theme)
        {
            // First throws InvalidOperationException when no entry has this theme.
            var musicEntry = _musicEntries.First(m => m.theme == theme);
            // Reloading is skipped when the current clip's name already equals the entry's sound
            // name, so replaying the same theme resumes from the fade step alone.
            if (_mainMusic.clip == null || (_mainMusic.clip != null && _mainMusic.clip.name != musicEntry.soundName))
            {
                // Playback starts only inside the load callback, after the loaded clip has been
                // assigned to the source.
                _assetLoadingService.Instantiate<AudioClip>(musicEntry.soundName, music =>
                {
                    _mainMusic.clip = music;
                    PlayAndFade();
                });
                
            }
            else
            {
                PlayAndFade();
            }
        }

        private void PlayAndFade()
        {
            _mainMusic.Play();
            // The current volume is the fade's start point. The third argument, 2 - 2 × volume,
            // gives 2 from 0, 1 from 0.5 and 0 from 1.
            var percentOfFadeComplete = _mainMusic.volume;
            _mainSoundFade = new FloatTween(percentOfFadeComplete, 1, 2 - 2 * percentOfFadeComplete);
            _mainSoundFade.Completed += OnFadeInCompleted;
            _mainSoundFade.ValueUpdated += UpdateMusicVolume;
        }

        /// <summary>
        /// Clears the tween so Tick does nothing further, and sets the volume to exactly 1.
        /// </summary>
        private void OnFadeInCompleted(float obj)
        {
            _mainSoundFade.Completed -= OnFadeInCompleted;
            _mainSoundFade.ValueUpdated -= UpdateMusicVolume;
            _mainSoundFade = null;
            _mainMusic.volume = 1f;
        }

        public void Tick()
        {
            // Does nothing while no fade is running.
            _mainSoundFade?.Update(Time.deltaTime);
        }
    }
}
