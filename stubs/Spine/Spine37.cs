// Stand-in for the Spine 3.7 runtime (namespaces Spine37, Spine37.Unity): SkeletonAnimation and its AnimationState tracks.
using System.Collections.Generic;
using UnityEngine;

namespace Spine37
{
    /// <summary>Which animation plays on each track, and whether it loops.</summary>
    public class AnimationState
    {
        private readonly Dictionary<int, (string name, bool loop)> _tracks = new Dictionary<int, (string, bool)>();

        /// <summary>Replaces whatever the track was playing.</summary>
        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            _tracks[trackIndex] = (animationName, loop);
        }

        /// <summary>Name of the animation on the track, or null when the track is empty.</summary>
        public string GetCurrentAnimationName(int trackIndex)
        {
            return _tracks.TryGetValue(trackIndex, out var entry) ? entry.name : null;
        }
    }
}

namespace Spine37.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        [SerializeField] private string _animationName;
        [SerializeField] private bool loop;

        private AnimationState _state;

        public AnimationState AnimationState => _state ?? (_state = new AnimationState());

        /// <summary>The animation on track 0; setting a different name starts it there.</summary>
        public string AnimationName
        {
            get => _animationName;
            set
            {
                if (_animationName == value)
                {
                    return;
                }

                _animationName = value;
                AnimationState.SetAnimation(0, value, loop);
            }
        }
    }
}
