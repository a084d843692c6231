/*
 * Caches the animation state and name from a serialized SkeletonAnimation in Awake, then plays
 * that animation looping on track 0 whenever the component is enabled.
 */
using UnityEngine;

namespace Spine37.Unity {
    public class SkeletonController : MonoBehaviour {
        [SerializeField]
        private SkeletonAnimation _animation;
        private AnimationState _state;
        private string _animationName;

        private void Awake() {
            if (_animation != null) {
                _state = _animation.AnimationState;
                _animationName = _animation.AnimationName;
            }
        }

        private void OnEnable() {
            // An unassigned _animation leaves _state null, and an empty name skips playback.
            if (_state != null && !string.IsNullOrEmpty(_animationName)) {
                _state.SetAnimation(0, _animationName, true);
            }
        }
    }
}
