/*
 * Hands out AudioSource objects, optionally for a mixer group, and removes them again.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace Frame.AudioManager
{
    public interface IAudioSources
    {
        AudioSource GetIndependentAudioSource(AudioMixerGroup channel = null);
        void RemoveAudioSource(AudioSource audioSource);
    }
}
