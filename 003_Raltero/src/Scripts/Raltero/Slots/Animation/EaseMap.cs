/*
 * Maps each EaseType to a curve on 0..1, building every out and in-out variant from one ease-in
 * base. Out mirrors the base through the point (0.5, 0.5), and InOut squeezes the base into each
 * half of the range. The power curves share Power with exponents 2 to 5, while sine, expo, circ,
 * back and elastic each have their own in function. Bounce works the other way round: its base is
 * BounceOut, and its in forms are built by mirroring it. Any EaseType without a case falls back to
 * Ease.Linear.
 */
using System;
using Between;

namespace Scripts.Raltero.Slots.Animation
{
    /// <summary>
    /// Gives the easing function for each EaseType, mapping the elapsed fraction (0..1) to the eased one.
    /// </summary>
    public static class EaseMap
    {
        /// <summary>
        /// With this value BackIn dips below zero before rising: BackIn(0.5) = 0.25 × (2.70158 ×
        /// 0.5 − 1.70158) ≈ −0.088, yet BackIn(1) is exactly 1.
        /// </summary>
        private const float BackOvershoot = 1.70158f;

        public static EaseFunc EaseFunc(EaseType easeType)
        {
            switch (easeType)
            {
                case EaseType.QuadIn: return t => Power(t, 2);
                case EaseType.QuadOut: return t => Out(t, u => Power(u, 2));
                case EaseType.QuadInOut: return t => InOut(t, u => Power(u, 2));
                case EaseType.CubicIn: return t => Power(t, 3);
                case EaseType.CubicOut: return t => Out(t, u => Power(u, 3));
                case EaseType.CubicInOut: return t => InOut(t, u => Power(u, 3));
                case EaseType.QuartIn: return t => Power(t, 4);
                case EaseType.QuartOut: return t => Out(t, u => Power(u, 4));
                case EaseType.QuartInOut: return t => InOut(t, u => Power(u, 4));
                case EaseType.QuintIn: return t => Power(t, 5);
                case EaseType.QuintOut: return t => Out(t, u => Power(u, 5));
                case EaseType.QuintInOut: return t => InOut(t, u => Power(u, 5));
                case EaseType.SineIn: return SineIn;
                case EaseType.SineOut: return t => Out(t, SineIn);
                case EaseType.SineInOut: return t => InOut(t, SineIn);
                case EaseType.ExpoIn: return ExpoIn;
                case EaseType.ExpoOut: return t => Out(t, ExpoIn);
                case EaseType.ExpoInOut: return t => InOut(t, ExpoIn);
                case EaseType.CircIn: return CircIn;
                case EaseType.CircOut: return t => Out(t, CircIn);
                case EaseType.CircInOut: return t => InOut(t, CircIn);
                case EaseType.BackIn: return BackIn;
                case EaseType.BackOut: return t => Out(t, BackIn);
                case EaseType.BackInOut: return t => InOut(t, BackIn);
                case EaseType.ElasticIn: return ElasticIn;
                case EaseType.ElasticOut: return t => Out(t, ElasticIn);
                case EaseType.ElasticInOut: return t => InOut(t, ElasticIn);
                case EaseType.BounceIn: return t => Out(t, BounceOut);
                case EaseType.BounceOut: return BounceOut;
                // InOut expects an ease-in base, so BounceInOut feeds it the mirrored bounce (the
                // BounceIn curve) rather than BounceOut itself.
                case EaseType.BounceInOut: return t => InOut(t, u => Out(u, BounceOut));
                default: return Ease.Linear;
            }
        }

        private static float Power(float t, int power)
        {
            return (float)Math.Pow(t, power);
        }

        /// <summary>The ease-out of an ease-in curve: the same curve played backwards.</summary>
        private static float Out(float t, Func<float, float> easeIn)
        {
            // Example: QuadOut(0.25) = 1 − 0.75² = 0.4375.
            return 1f - easeIn(1f - t);
        }

        /// <summary>Eases in over the first half and out over the second.</summary>
        private static float InOut(float t, Func<float, float> easeIn)
        {
            // Runs the base at double speed on each half and halves its height: QuadInOut(0.25) =
            // 0.5²/2 = 0.125 and QuadInOut(0.75) = 1 − 0.5²/2 = 0.875. At t = 0.5 the second
            // branch gives 0.5 whenever easeIn(1) is 1, so the halves meet.
            return t < 0.5f ? easeIn(t * 2f) / 2f : 1f - easeIn((1f - t) * 2f) / 2f;
        }

        private static float SineIn(float t)
        {
            return 1f - (float)Math.Cos(t * Math.PI / 2);
        }

        private static float ExpoIn(float t)
        {
            // The formula alone gives 2^−10 ≈ 0.001 at t = 0, so zero is returned explicitly to
            // start the curve at 0; at t = 1 it gives exactly 1.
            return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
        }

        private static float CircIn(float t)
        {
            // Defined only for t in −1..1; beyond that Math.Sqrt gets a negative number and
            // returns NaN.
            return 1f - (float)Math.Sqrt(1 - t * t);
        }

        private static float BackIn(float t)
        {
            return t * t * ((BackOvershoot + 1) * t - BackOvershoot);
        }

        private static float ElasticIn(float t)
        {
            // Pins t ≤ 0 to 0 and t ≥ 1 to 1, so the ends are exact and input outside the range is
            // clamped.
            if (t <= 0f || t >= 1f)
            {
                return t <= 0f ? 0f : 1f;
            }

            // The swing grows as 2^(10(t−1)): at t = 0.5 the sine term is 0.5 and the amplitude
            // 1/32, giving −0.015625, so the curve goes slightly negative before its final rise.
            return -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075) * 2 * Math.PI / 0.3));
        }

        private static float BounceOut(float t)
        {
            // 7.5625 is 2.75², so the first arc k·t² reaches exactly 1 at t = 1/2.75.
            const float k = 7.5625f;
            if (t < 1f / 2.75f)
            {
                return k * t * t;
            }
            if (t < 2f / 2.75f)
            {
                // Each later branch shifts t to the middle of its segment, so that arc bottoms out
                // at 0.75, then 0.9375, then 0.984375.
                t -= 1.5f / 2.75f;
                return k * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return k * t * t + 0.9375f;
            }
            // At t = 1: t − 2.625/2.75 = 1/22, and 7.5625/484 + 0.984375 = 0.015625 + 0.984375 =
            // 1.
            t -= 2.625f / 2.75f;
            return k * t * t + 0.984375f;
        }
    }
}
