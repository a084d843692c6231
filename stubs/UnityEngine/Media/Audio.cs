// Stand-in for UnityEngine (Unity engine) audio: AudioSource, AudioClip, AudioListener, and UnityEngine.Audio
// (AudioMixer, AudioMixerGroup, AudioMixerSnapshot). No sound is made; sources and mixers keep their state.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
    public enum AudioVelocityUpdateMode { Auto = 0, Fixed = 1, Dynamic = 2 }

    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

    public class AudioClip : Object
    {
        public float length => frequency > 0 ? (float)samples / frequency : 0f;
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class AudioSource : Behaviour
    {
        private readonly List<(AudioClip clip, float volumeScale)> _oneShots = new List<(AudioClip, float)>();

        public AudioClip clip { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;
        public AudioVelocityUpdateMode velocityUpdateMode { get; set; }
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        /// <summary>Seconds to wait before the clip starts, as set by PlayDelayed.</summary>
        public float delay { get; private set; }
        /// <summary>Scheduled start/end times on the audio clock, as set by PlayScheduled and SetScheduled*Time.</summary>
        public double scheduledStartTime { get; private set; }
        public double scheduledEndTime { get; private set; }

        public float time { get; set; }

        public int timeSamples
        {
            get { return clip != null ? (int)(time * clip.frequency) : 0; }
            set { time = clip != null && clip.frequency > 0 ? (float)value / clip.frequency : 0f; }
        }

        /// <summary>Stand-in: the clips handed to PlayOneShot, in order.</summary>
        public IReadOnlyList<(AudioClip clip, float volumeScale)> oneShots => _oneShots;

        public void Play()
        {
            isPlaying = clip != null;
            isPaused = false;
            time = 0f;
            delay = 0f;
        }

        /// <summary>The old overload: the delay is a count of samples at 44.1 kHz.</summary>
        public void Play(ulong delay) => PlayDelayed(delay / 44100f);

        public void PlayDelayed(float delay)
        {
            Play();
            this.delay = delay;
        }

        public void PlayScheduled(double time)
        {
            Play();
            scheduledStartTime = time;
        }

        public void SetScheduledStartTime(double time) => scheduledStartTime = time;
        public void SetScheduledEndTime(double time) => scheduledEndTime = time;

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null)
                return;
            _oneShots.Add((clip, volumeScale));
        }

        public void Stop()
        {
            isPlaying = false;
            isPaused = false;
            time = 0f;
        }

        public void Pause()
        {
            if (!isPlaying)
                return;
            isPlaying = false;
            isPaused = true;
        }

        public void UnPause()
        {
            if (!isPaused)
                return;
            isPaused = false;
            isPlaying = true;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; internal set; }
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer { get; internal set; }

        public void TransitionTo(float timeToReach)
        {
            if (audioMixer != null)
                audioMixer.currentSnapshot = this;
        }
    }

    /// <summary>A mixer asset: its groups (by path), snapshots and exposed float parameters.</summary>
    public class AudioMixer : Object
    {
        private readonly List<(string path, AudioMixerGroup group)> _groups = new List<(string, AudioMixerGroup)>();
        private readonly List<AudioMixerSnapshot> _snapshots = new List<AudioMixerSnapshot>();
        private readonly Dictionary<string, float> _exposed = new Dictionary<string, float>();

        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public AudioMixerSnapshot currentSnapshot { get; internal set; }

        /// <summary>Stand-in: adds a group as the mixer asset would hold it; path like "Master/FX".</summary>
        public AudioMixerGroup AddGroup(string path)
        {
            var group = new AudioMixerGroup { name = path.Substring(path.LastIndexOf('/') + 1), audioMixer = this };
            _groups.Add((path, group));
            return group;
        }

        /// <summary>Stand-in: adds a snapshot as the mixer asset would hold it.</summary>
        public AudioMixerSnapshot AddSnapshot(string name)
        {
            var snapshot = new AudioMixerSnapshot { name = name, audioMixer = this };
            _snapshots.Add(snapshot);
            return snapshot;
        }

        /// <summary>Stand-in: declares an exposed parameter with its starting value.</summary>
        public void ExposeParameter(string name, float value) => _exposed[name] = value;

        /// <summary>Groups whose path contains the given sub path (case-insensitive), in order.</summary>
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            if (string.IsNullOrEmpty(subPath))
                return _groups.Select(g => g.group).ToArray();
            return _groups.Where(g => g.path.IndexOf(subPath, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(g => g.group).ToArray();
        }

        public AudioMixerSnapshot FindSnapshot(string name) => _snapshots.FirstOrDefault(s => s.name == name);

        public void TransitionToSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float timeToReach)
        {
            if (snapshots != null && snapshots.Length > 0)
                currentSnapshot = snapshots[0];
        }

        /// <summary>Sets an exposed parameter; false when the mixer exposes no such name.</summary>
        public bool SetFloat(string name, float value)
        {
            if (!_exposed.ContainsKey(name))
                return false;
            _exposed[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => _exposed.TryGetValue(name, out value);

        public bool ClearFloat(string name) => _exposed.ContainsKey(name);
    }
}
