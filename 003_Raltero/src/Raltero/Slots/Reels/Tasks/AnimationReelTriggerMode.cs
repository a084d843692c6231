/*
 * Three enums choosing when reel and stop animations fire: on reel stop, on bounce back, on spin
 * completion, or at once.
 */
using UnityEngine;

namespace Raltero.Slots.Reels.Tasks {
    public enum AnimationReelTriggerMode {
        BOUNCE_BACK,
		REEL_STOP,
    }

    public enum StopAnimationTriggerMode {
        SPIN_COMPLETED,
        INSTANT
    }

    public enum ReelAnimationPhase {
        REEL_STOP,
        REEL_BOUNCE_BACK
    }
}
