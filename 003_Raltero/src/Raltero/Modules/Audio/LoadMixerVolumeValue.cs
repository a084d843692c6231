/*
 * At Start, reads a saved linear volume from PlayerPrefs, converts it to decibels and writes it to
 * the mixer. The PlayerPrefs key and the exposed mixer parameter share one name, the group name
 * followed by the suffix. If the mixer has no such parameter, the failure is logged both as an
 * error and as a handled exception.
 */
using Frame.AudioManager;
using Frame.Logger;
using UnityEngine;
using UnityEngine.Audio;

namespace Raltero.Modules.Audio
{
    public class LoadMixerVolumeValue : MonoBehaviour
    {
        [UnityEngine.SerializeField] private string volumeParamSuffix = "Volume";
        [UnityEngine.SerializeField] private float defaultVolumeValue = 1;
        [UnityEngine.SerializeField] private string mixerGroupName = "FX";
        [SerializeField] private AudioMixer mixer;
        
        private const float MinVolume = -80f;
        private const float MaxVolume = 0f;
        private const int LinearDbConstant = 20;

        private void Start()
        {
            var savedValue = PlayerPrefs.GetFloat(mixerGroupName + volumeParamSuffix, defaultVolumeValue);
            
            // The inner clamp keeps the value in 0.0001..1 so Log10 stays finite, and multiplying
            // by 20 gives decibels. For example 1 gives 0 dB, 0.5 gives about -6 dB and 0.0001
            // gives -80 dB. The outer clamp holds the result within -80..0.
            if (!mixer.SetFloat(mixerGroupName + volumeParamSuffix, Mathf.Clamp(Mathf.Log10(Mathf.Clamp(savedValue, 0.0001f, 1f)) * LinearDbConstant, MinVolume, MaxVolume)))
            {
                RalteroLog.LogError("AudioManagerService: No such exposed float named " + mixerGroupName + volumeParamSuffix + " in audio mixer " + mixer.name);
                RalteroLog.LogHandledException(new NoAudioMixerFoundException(mixerGroupName, volumeParamSuffix, mixer.name));
            }
        }
    }
}
