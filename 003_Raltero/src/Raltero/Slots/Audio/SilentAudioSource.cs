/*
 * Implements IAudioSource without producing any sound. Properties just store the values given to
 * them, every playback call does nothing, isPlaying always reports false, and there is no
 * underlying Unity component, so code holding it can call any member without sound being produced.
 */
using Raltero.Slots.Logging;
using UnityEngine;
using UnityEngine.Audio;

namespace Raltero.Slots.Audio
{
    public class SilentAudioSource : IAudioSource
    {

        public bool isPlaying { get { return false; } }
        public bool loop { get; set; }
        public float ConfiguredVolume { get; set; }
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public float time { get; set;}
        public int timeSamples { get; set; }
        public float volume { get; set; }
        public AudioMixerGroup output { get; set; }

        public void SetScheduledEndTime(double time) { }
        public void PlayScheduled(double time) { }
        public void UnPause() { }
        public void SetScheduledStartTime(double time) { }
        public void Stop() { }
        public void PlayDelayed(float delay) { }
        public void Pause() { }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Play() { }
        public void Play(ulong delay) { }
        public void PlayLoop(AudioClip clip, float FromSecond = 0) { }
        public void PlayLoopSynced(AudioClip clip, IAudioSource syncReference) { }
        /// <summary>
        /// Callers that need the Unity component must handle a null result here.
        /// </summary>
        public AudioSource GetRealAudioSource() { return null; }
        /// <summary>
        /// Only the output is cleared, matching the routing reset of the real wrapper; the other
        /// stored values remain.
        /// </summary>
        public void Dispose() { output = null; }
    }
}
