/*
 * Names the reel animation presets and switches the active one by value or by string, with an
 * event for the change.
 */
using System;

namespace Raltero.Slots.Reels.Models
{
    public enum ReelAnimationConfig {
        REGULAR,
        FAST_PLAY,
        ANTICIPATION,
        QUICKSTOP,
        FREESPINS,
        /// <summary>
        /// NORMAL equals REGULAR (0) and FASTPLAY equals FAST_PLAY (1), so ToString on these values
        /// may give either name.
        /// </summary>
        NORMAL = REGULAR,
        FASTPLAY = FAST_PLAY
    }

    public interface IReelsAnimationChanger
    {
        event Action AnimationConfigChanged;

        void ChangeAnimationConfig(ReelAnimationConfig newAnimationConfig);
        void ChangeAnimationConfig(string newAnimationConfig);
    }
}
