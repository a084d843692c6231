// Stand-in for the Spine runtime (namespaces Spine, Spine.Unity, and the older global SkeletonAnimation / SkeletonDataAsset names): skeleton data with named animations, AnimationState tracks advanced by SkeletonAnimation every frame, SkeletonDataAsset and AtlasAsset.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    /// <summary>A named animation of known length; this stand-in keys no bones, so applying it changes nothing.</summary>
    public class Animation
    {
        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; private set; }

        public float Duration { get; set; }

        public void Apply(Skeleton skeleton, float lastTime, float time, bool loop, List<Event> events)
        {
        }
    }

    /// <summary>A key event of an animation.</summary>
    public class Event
    {
    }

    public class SkeletonData
    {
        public List<Animation> Animations { get; } = new List<Animation>();

        /// <summary>The animation with that name, or null when there is none.</summary>
        public Animation FindAnimation(string animationName)
        {
            return Animations.Find(animation => animation.Name == animationName);
        }
    }

    public class Skeleton
    {
        public Skeleton(SkeletonData data)
        {
            Data = data;
        }

        public SkeletonData Data { get; private set; }

        public void SetToSetupPose()
        {
        }

        public void UpdateWorldTransform()
        {
        }
    }

    public class AnimationStateData
    {
        public AnimationStateData(SkeletonData skeletonData)
        {
            SkeletonData = skeletonData;
        }

        public SkeletonData SkeletonData { get; private set; }
    }

    /// <summary>One animation playing on a track; Complete fires each time it reaches its end.</summary>
    public class TrackEntry
    {
        internal TrackEntry(int trackIndex, Animation animation, bool loop)
        {
            TrackIndex = trackIndex;
            Animation = animation;
            Loop = loop;
        }

        public int TrackIndex { get; private set; }

        public Animation Animation { get; private set; }

        public bool Loop { get; set; }

        public float Time { get; internal set; }

        /// <summary>The entry queued to follow this one, and when it starts in this entry's time.</summary>
        internal TrackEntry Next;
        internal float Delay;

        public event AnimationState.CompleteDelegate Complete;

        internal void OnComplete(AnimationState state, int loopCount)
        {
            Complete?.Invoke(state, TrackIndex, loopCount);
        }
    }

    /// <summary>
    /// Which animation plays on each track. Update advances the tracks: a track that reaches the end of
    /// its animation raises Complete (state and entry) and, unless looping, is emptied.
    /// </summary>
    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);

        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public AnimationState(AnimationStateData data)
        {
            Data = data;
        }

        public AnimationStateData Data { get; private set; }

        public event StartEndDelegate Start;
        public event CompleteDelegate Complete;

        /// <summary>Replaces whatever the track was playing; an unknown name plays an empty animation.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation animation = Data.SkeletonData.FindAnimation(animationName) ?? new Animation(animationName, 0f);
            TrackEntry entry = new TrackEntry(trackIndex, animation, loop);
            tracks[trackIndex] = entry;
            Start?.Invoke(this, trackIndex);
            return entry;
        }

        /// <summary>
        /// Queues an animation after the last one on the track: a positive delay counts from that
        /// entry's start, zero or less from its end. On an empty track it starts at once.
        /// </summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null)
            {
                return SetAnimation(trackIndex, animationName, loop);
            }
            while (last.Next != null)
            {
                last = last.Next;
            }

            Animation animation = Data.SkeletonData.FindAnimation(animationName) ?? new Animation(animationName, 0f);
            TrackEntry entry = new TrackEntry(trackIndex, animation, loop);
            entry.Delay = delay > 0f ? delay : last.Animation.Duration + delay;
            last.Next = entry;
            return entry;
        }

        /// <summary>The entry playing on the track, or null when the track is empty.</summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }

        public void ClearTracks()
        {
            tracks.Clear();
        }

        public void Update(float delta)
        {
            foreach (TrackEntry entry in new List<TrackEntry>(tracks.Values))
            {
                float duration = entry.Animation.Duration;
                float before = entry.Time;
                entry.Time += delta;
                int loopsBefore = duration > 0f ? (int)(before / duration) : 0;
                int loopsNow = duration > 0f ? (int)(entry.Time / duration) : 1;
                if (loopsNow > loopsBefore)
                {
                    entry.OnComplete(this, loopsNow);
                    Complete?.Invoke(this, entry.TrackIndex, loopsNow);
                }
                if (GetCurrent(entry.TrackIndex) != entry)
                {
                    continue;
                }

                // A queued entry takes over once its delay is reached, keeping the time beyond it.
                TrackEntry next = entry.Next;
                if (next != null && entry.Time >= next.Delay)
                {
                    next.Time = entry.Time - next.Delay;
                    tracks[entry.TrackIndex] = next;
                    Start?.Invoke(this, entry.TrackIndex);
                }
                else if (next == null && loopsNow > loopsBefore && !entry.Loop)
                {
                    tracks.Remove(entry.TrackIndex);
                }
            }
        }
    }
}

namespace Spine.Unity
{
    public class AtlasAsset : ScriptableObject
    {
        public void Reset()
        {
        }
    }

    /// <summary>The skeleton data a SkeletonAnimation plays, with its atlases, scale and default mix time.</summary>
    public class SkeletonDataAsset : ScriptableObject
    {
        public AtlasAsset[] atlasAssets = new AtlasAsset[0];
        public float scale = 0.01f;
        public float defaultMix;

        private SkeletonData skeletonData;

        /// <summary>Drops the loaded skeleton data so the next read starts afresh.</summary>
        public void Reset()
        {
            skeletonData = null;
        }

        public SkeletonData GetSkeletonData(bool quiet)
        {
            return skeletonData ?? (skeletonData = new SkeletonData());
        }
    }

    /// <summary>
    /// Plays a skeleton: builds its skeleton and AnimationState from the data asset, starts
    /// AnimationName on track 0 and advances the state every frame by the scaled frame time.
    /// </summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public bool loop;
        public float timeScale = 1f;

        [SerializeField] private string _animationName;

        private Skeleton _skeleton;
        private Spine.AnimationState _state;

        public Skeleton skeleton
        {
            get
            {
                Initialize();
                return _skeleton;
            }
        }

        public Spine.AnimationState state
        {
            get
            {
                Initialize();
                return _state;
            }
        }

        /// <summary>The animation on track 0; setting a different name starts it there.</summary>
        public string AnimationName
        {
            get { return _animationName; }
            set
            {
                if (_animationName == value)
                {
                    return;
                }

                _animationName = value;
                if (!string.IsNullOrEmpty(value))
                {
                    state.SetAnimation(0, value, loop);
                }
            }
        }

        /// <summary>Forgets the built skeleton and state; they are rebuilt from the data asset on next use.</summary>
        public void Reset()
        {
            _skeleton = null;
            _state = null;
        }

        private void Initialize()
        {
            if (_state != null)
            {
                return;
            }

            SkeletonData data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(true) : new SkeletonData();
            _skeleton = new Skeleton(data);
            _state = new Spine.AnimationState(new AnimationStateData(data));
            if (!string.IsNullOrEmpty(_animationName))
            {
                _state.SetAnimation(0, _animationName, loop);
            }
        }

        private void Update()
        {
            if (_state != null)
            {
                _state.Update(Time.deltaTime * timeScale);
            }
        }
    }
}

/// <summary>The same skeleton player, read by files that name it without the Spine.Unity namespace.</summary>
public class SkeletonAnimation : Spine.Unity.SkeletonAnimation
{
}

/// <summary>The same skeleton data asset, read by files that name it without the Spine.Unity namespace.</summary>
public class SkeletonDataAsset : Spine.Unity.SkeletonDataAsset
{
}
