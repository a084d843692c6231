/*
 * A tween over long values with linear easing that interpolates by truncation.
 */
using Between;
using System;

namespace Frame.Utils
{
    public class TokensTween : Tween<long>
    {
        public TokensTween(long start, long end, float duration)
            : base(start, end, duration, TokenLerp, Ease.Linear) { }

        public static long TokenLerp(long start, long end, float percent)
        {
            var diff = end - start;
            // Truncates toward zero: 0 to 10 at 0.33 gives 3, and 100 to 0 at 0.5 gives 50.
            return start + (long)Math.Truncate((double)diff * percent);
        }
    }
}
