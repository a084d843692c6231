/*
 * Mirrors Unity's AudioSource members with lower-case names and adds ConfiguredVolume and looping
 * helpers. It hands back the underlying AudioSource and is IDisposable.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

namespace Raltero.Slots.Audio { 
  public interface IAudioSource : IDisposable {
    float ConfiguredVolume { get; set; }
    AudioClip clip { get; set; }
    bool isPlaying { get; }
    bool loop { get; set; }
    bool mute { get; set; }
    float time { get; set; }
    int timeSamples { get; set; }
    float volume { get; set; }
    AudioMixerGroup output { get; set; }
    void Play(ulong delay);
    void Play();
    void PlayDelayed(float delay);
    void PlayScheduled(double time);
    void SetScheduledStartTime(double time);
    void SetScheduledEndTime(double time);
    void Stop();
    void Pause();
    void UnPause();
    void PlayOneShot(AudioClip clip, float volumeScale);
    void PlayOneShot(AudioClip clip);
    void PlayLoop(AudioClip clip, float FromSecond = 0);
    void PlayLoopSynced(AudioClip clip, IAudioSource syncReference);
    /// <summary>
    /// Gives direct access to the Unity AudioSource for calls this interface does not mirror.
    /// </summary>
    AudioSource GetRealAudioSource();
  }
}
