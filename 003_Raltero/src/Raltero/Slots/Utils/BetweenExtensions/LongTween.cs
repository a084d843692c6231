/*
 * A tween over long values that supplies LongLerp as its interpolation function.
 */
using Between;
using System;

namespace Raltero.Slots.Utils.BetweenExtensions
{
    /// <summary>
    /// Same implementation as IntTween but for Long values
    /// https://github.com/Unity-Technologies/com.unity.uiwidgets/blob/398776572531a63f78fb0bbfa8f72343a9e736dd/Editor/com.unity.uiwidgets.editor/Tween/IntTween.cs
    /// </summary>
    public class LongTween : Tween<long>
    {
        public LongTween(long start, long end, float duration, EaseFunc easeFunc = null)
            : base(start, end, duration, LongLerp, easeFunc) { }

        public static long LongLerp(long start, long end, float percent)
        {
            var diff = end - start;
            // Scales the difference in double and truncates it toward zero. For example, going
            // from 10 to 0 at 0.55 gives diff −10, then −5.5 truncated to −5, so the result is 5.
            var add = (long) Math.Truncate((double) diff * percent);
            return start + add;
        }
    }
}
