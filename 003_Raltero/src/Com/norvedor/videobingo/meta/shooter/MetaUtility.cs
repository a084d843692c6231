/*
 * Wraps one shared System.Random, created in the static constructor, to return random ints in
 * [min, max) and doubles scaled into [min, max).
 */
using System;

namespace com.norvedor.videobingo.meta.shooter
{
    public static class MetaUtility
    {
        private static Random _rnd;

        static MetaUtility()
        {
            _rnd = new Random();
        }

        public static int RandIntInRange(int min, int max)
        {
            // Random.Next excludes max, so RandIntInRange(0, 2) returns only 0 or 1.
            return _rnd.Next(min, max);
        }

        public static double RandDoubleInRange(double min, double max)
        {
            return _rnd.NextDouble() * (max - min) + min;
        }
    }
}
