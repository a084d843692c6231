/*
 * Controls the volume and mute state of the groups in one AudioMixer, and routes the AudioSources
 * of instantiated prefabs. Volumes enter and leave as normalized 0..1 values, are converted to
 * decibels, and are written to exposed mixer floats named group name plus suffix. The same key is
 * used in PlayerPrefs, so every set is saved, and Initialize replays the saved values. After
 * construction, Zenject calls Init, which subscribes to the asset loader's prefab event. Mute and
 * switch helpers are built on the same get and set path, with -80 dB counting as muted.
 */
using System;
using Frame.AssetLoading;
using Frame.Logger;
using UnityEngine;
using UnityEngine.Audio;
using Zenject;

namespace Frame.AudioManager
{
    public class NoAudioMixerFoundException : Exception
    {
        public NoAudioMixerFoundException(string groupName, string volumeParamSuffix, string audioMixerName)
            : base("AudioManagerService: No such audio mixer group named " + groupName + volumeParamSuffix +
                   " in audio mixer " + audioMixerName)
        {
        }
    }
    
    public class AudioManagerService : IAudioManagerService
    {
        private readonly AudioMixer _audioMixer;
        private readonly string _masterAudioMixerGroupName;
        /// <summary>
        /// The "FX" and "Volume" initializers are replaced by the constructor arguments, so the
        /// installer's serialized values are the ones used.
        /// </summary>
        private readonly string _FXMixerGroupName = "FX";
        private readonly string _volumeParamSuffix = "Volume";
        
        private IAssetLoadingService _assetLoadingService;

        const float MinVolume = -80f;
        const float MaxVolume = 0f;
        private const int LinearDbConstant = 20;

        public AudioManagerService(AudioMixer audioMixer, string masterAudioMixerGroupName,
            string fxAudioMixerGroupName, string volumeParamSuffix)
        {
            _audioMixer = audioMixer;
            _masterAudioMixerGroupName = masterAudioMixerGroupName;
            _volumeParamSuffix = volumeParamSuffix;
            _FXMixerGroupName = fxAudioMixerGroupName;
        }

        /// <summary>
        /// Runs through injection after the constructor. From then on, every prefab that the asset
        /// loader instantiates goes through PrefabInstantiatedListener.
        /// </summary>
        [Inject]
        private void Init(IAssetLoadingService assetLoadingService)
        {
            this._assetLoadingService = assetLoadingService;

            _assetLoadingService.OnPrefabInstantiated += PrefabInstantiatedListener;
        }

        public void PrefabInstantiatedListener(GameObject gameObject)
        {
            try
            {
                // Passing true includes inactive children, so sources that are disabled at spawn
                // time are routed as well.
                var audioSources = gameObject.GetComponentsInChildren<AudioSource>(true);
                foreach (var audioSource in audioSources)
                {
                    // A source is moved to FX when it has no group, or when its group is not the
                    // one this mixer returns for that group's name, for example a group from
                    // another mixer. The null check comes first, so .name is never read on a null
                    // group.
                    if (audioSource.outputAudioMixerGroup == null ||
                        audioSource.outputAudioMixerGroup != GetAudioMixerGroup(audioSource.outputAudioMixerGroup.name))
                        audioSource.outputAudioMixerGroup = GetAudioMixerGroup(_FXMixerGroupName);
                }
            }
            catch (Exception)
            {
                // Any exception in the loop is logged as this single handled message; it is not
                // rethrown.
                RalteroLog.LogHandledException(new Exception("GameObject destroyed before setting up audio sources"));
            }
            
        }

        public bool SwitchSound()
        {
            // Mute flips the state, and the value is then re-read from the mixer, so a true result
            // means sound is now audible.
            Mute(!IsMuted());
            return !IsMuted();
        }

        public bool SwitchGroup(string groupName)
        {
            MuteGroup(!IsGroupMuted(groupName), groupName);
            return !IsGroupMuted(groupName);
        }

        public AudioMixerGroup GetAudioMixerGroup(string groupName)
        {
            // FindMatchingGroups can return several groups; only the first is used. When there is
            // no match, the error is logged and null is returned, so callers such as AudioSources
            // can end up with a null channel.
            var groups = _audioMixer.FindMatchingGroups(groupName);
            if (groups.Length == 0)
            {
                Frame.Logger.RalteroLog.LogError("AudioManagerService: No such audio mixer group named " + groupName +
                                             " in audio mixer " + _audioMixer.name);
                return null;
            }

            return groups[0];
        }

        public float GetVolumeNormalized()
        {
            return GetVolumeGroupNormalized(_masterAudioMixerGroupName);
        }

        public float GetVolumeGroupNormalized(string groupName)
        {
            return SetDbToLinearNormalized(GetVolumeGroup(groupName));
        }

        private float GetVolume()
        {
            return GetVolumeGroup(_masterAudioMixerGroupName);
        }

        private float GetVolumeGroup(string groupName)
        {
            // On failure volume is left at its default 0, which reads as full volume and not muted.
            if (!_audioMixer.GetFloat(groupName + _volumeParamSuffix, out var volume))
            {
                Frame.Logger.RalteroLog.LogError("AudioManagerService: No such exposed float named " + groupName +
                                             _volumeParamSuffix +
                                             " in audio mixer " + _audioMixer.name);
            }

            return volume;
        }

        public void SetVolumeNormalized(float value)
        {
            SetVolumeGroupNormalized(value, _masterAudioMixerGroupName);
        }

        public void SetVolumeGroupNormalized(float value, string groupName)
        {
            SetVolumeGroup(SetLinearNormalizedToDb(value), groupName);
            SaveVolumeNormalized(value, groupName);
        }

        private float SetLinearNormalizedToDb(float value)
        {
            // The input is clamped to 0.0001..1 before log10, so 0 gives log10(0.0001)*20 = -80
            // dB, which is exactly MinVolume and reads as muted. 0.5 gives about -6.02 dB, and 1
            // gives 0 dB.
            var db = Mathf.Log10(Mathf.Clamp(value, 0.0001f, 1)) * LinearDbConstant;
            return db;
        }

        private float SetDbToLinearNormalized(float value)
        {
            // This is the inverse of the conversion above: -80 dB gives 10^-4 = 0.0001, not 0, and
            // -6.02 dB gives about 0.5.
            var n = Mathf.Pow(10, value / LinearDbConstant);
            return n;
        }

        private void SetVolume(float value)
        {
            SetVolumeGroup(value, _masterAudioMixerGroupName);
        }

        private void SetVolumeGroup(float value, string groupName)
        {
            // The clamp to -80..0 dB keeps the value inside the mixer's range. A missing exposed
            // parameter is logged twice, once as an error and once as a handled
            // NoAudioMixerFoundException; it is not thrown.
            if (!_audioMixer.SetFloat(groupName + _volumeParamSuffix, Mathf.Clamp(value, MinVolume, MaxVolume)))
            {
                Frame.Logger.RalteroLog.LogError("AudioManagerService: No such exposed float named " + groupName +
                                             _volumeParamSuffix +
                                             " in audio mixer " + _audioMixer.name);
                Frame.Logger.RalteroLog.LogHandledException(new NoAudioMixerFoundException(groupName, _volumeParamSuffix, _audioMixer.name));
            }
        }

        public bool IsMuted()
        {
            return GetVolume() <= MinVolume;
        }

        public bool IsGroupMuted(string groupName)
        {
            return GetVolumeGroup(groupName) <= MinVolume;
        }

        public void Mute(bool value)
        {
            // Muting sets the normalized value to 0 (-80 dB), and unmuting sets it to 1 (0 dB).
            // The result is saved like any other volume change, so the previous level is not
            // restored.
            SetVolumeNormalized(value == true ? 0 : 1);
        }

        public void MuteGroup(bool value, string groupName)
        {
            SetVolumeGroupNormalized(value == true ? 0 : 1, groupName);
        }

        private void SaveVolumeNormalized(float value, string groupName)
        {
            // The PlayerPrefs key matches the exposed mixer parameter name, so LoadVolume can find
            // the value with the same concatenation.
            PlayerPrefs.SetFloat(groupName + _volumeParamSuffix, value);
            PlayerPrefs.Save();
        }

        public void Initialize()
        {
            // A saved volume is reapplied for every group the mixer matches for the master name.
            foreach (var audioMixerGroup in _audioMixer.FindMatchingGroups(_masterAudioMixerGroupName))
            {
                LoadVolume(audioMixerGroup.name);
            }
        }

        private void LoadVolume(string audioGroupName)
        {
            if (PlayerPrefs.HasKey(audioGroupName + _volumeParamSuffix))
            {
                var normalizedVolume = PlayerPrefs.GetFloat(audioGroupName + _volumeParamSuffix);
                // The value is reapplied through the public setter, so it is clamped, converted
                // and written back to PlayerPrefs again.
                SetVolumeGroupNormalized(normalizedVolume, audioGroupName);
            }
        }
    }
}
