/*
 * Adapts a Unity AudioSource to the IAudioSource interface, passing each property and playback
 * call straight to the wrapped component. It adds looped playback from a chosen second, a loop
 * that stays in phase with another source, and a Dispose that detaches and destroys the underlying
 * component. ConfiguredVolume is kept only on the wrapper and is not applied to the AudioSource in
 * this class.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

namespace Raltero.Slots.Audio
{
    public class AudioSourceWrapper : IAudioSource
    {
        private AudioSource audioSource;

        public AudioMixerGroup output
        {
            get { return audioSource.outputAudioMixerGroup; }
            set { audioSource.outputAudioMixerGroup = value; }
        }

        public float ConfiguredVolume { get; set; }

        public AudioClip clip
        {
            get { return audioSource.clip; }
            set { audioSource.clip = value; }
        }

        public bool isPlaying
        {
            get { return audioSource.isPlaying; }
        }

        public bool loop
        {
            set { audioSource.loop = value; }
            get { return audioSource.loop; }
        }

        public bool mute
        {
            get { return audioSource.mute; }
            set { audioSource.mute = value; }
        }

        public float time
        {
            get { return audioSource.time; }
            set { audioSource.time = value; }
        }

        public int timeSamples
        {
            get { return audioSource.timeSamples; }
            set { audioSource.timeSamples = value; }
        }

        public float volume
        {
            get { return audioSource.volume; }
            set { audioSource.volume = value; }
        }

        /// <summary>
        /// From here the wrapper controls the component's lifetime, since Dispose destroys it.
        /// </summary>
        public AudioSourceWrapper(AudioSource audioSource)
        {
            this.audioSource = audioSource;
            audioSource.velocityUpdateMode = AudioVelocityUpdateMode.Fixed;
        }

        public void Play(ulong delay)
        {
            audioSource.Play(delay);
        }

        public void Play()
        {
            audioSource.Play();
        }

        public void PlayDelayed(float delay)
        {
            audioSource.PlayDelayed(delay);
        }

        public void PlayScheduled(double time)
        {
            audioSource.PlayScheduled(time);
        }

        public void SetScheduledStartTime(double time)
        {
            audioSource.SetScheduledStartTime(time);
        }

        public void SetScheduledEndTime(double time)
        {
            audioSource.SetScheduledEndTime(time);
        }

        public void Stop()
        {
            audioSource.Stop();
        }

        public void Pause()
        {
            audioSource.Pause();
        }

        public void UnPause()
        {
            audioSource.UnPause();
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            audioSource.PlayOneShot(clip, volumeScale);
        }

        public void PlayOneShot(AudioClip clip)
        {
            audioSource.PlayOneShot(clip);
        }

        /// <summary>
        /// Converts the start offset from seconds to a sample index. It then sets the clip, the
        /// loop flag and the position before calling Play, so playback begins at that offset.
        /// </summary>
        public void PlayLoop(AudioClip clip, float FromSecond = 0)
        {
            if (clip == null)
            {
                UnityEngine.Debug.LogError("PlayLoop received 'null' clip");
                return;
            }
            // Example: a clip of 88200 samples lasting 2 seconds gives 44100 samples per second,
            // so FromSecond 0.5 yields timeSamples 22050; the int cast drops any fraction.
            var samplesPerSecond = clip.samples / clip.length;
            var timeSamples = (int) (FromSecond * samplesPerSecond);
            audioSource.clip = clip;
            audioSource.loop = true;
            audioSource.timeSamples = timeSamples;
            audioSource.Play();
        }

        public void PlayLoopSynced(AudioClip clip, IAudioSource syncReference)
        {
            // Wraps the reference source's playback time into this clip's length so both loops
            // stay in phase. Example: a reference at 7.5 seconds with a 2 second clip gives 1.5
            // seconds, and the loop starts there.
            var secondsToWrap = syncReference.time % clip.length;
            PlayLoop(clip, secondsToWrap);
        }

        public AudioSource GetRealAudioSource()
        {
            return audioSource;
        }

        /// <summary>
        /// Clears the mixer routing, destroys the component and drops the reference; every member
        /// dereferences the field, so the wrapper cannot be used afterwards.
        /// </summary>
        public void Dispose()
        {
            audioSource.outputAudioMixerGroup = null;
            UnityEngine.Object.Destroy(audioSource);
            audioSource = null;
        }
    }
}
