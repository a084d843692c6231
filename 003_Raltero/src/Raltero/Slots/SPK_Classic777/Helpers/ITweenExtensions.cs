/*
 * Small helpers: Vector3 copies with one component replaced, Color tweaks for alpha and
 * lightening, and a path mover that turns a total duration into a constant speed for
 * LinearPathMover.
 */
using UnityEngine;

namespace Raltero.Slots.SPK_Classic777.Helpers
{
    public static class VectorExtensions
    {
        /// <summary>
        /// Vector3 is a struct, so these return new values and leave the caller's vector untouched.
        /// </summary>
        public static Vector3 WithX(this Vector3 vec, float newX)
        {
            return new Vector3(newX, vec.y, vec.z);
        }

        public static Vector3 WithY(this Vector3 vec, float newY)
        {
            return new Vector3(vec.x, newY, vec.z);
        }
        public static Vector3 WithZ(this Vector3 vec, float newZ)
        {
            return new Vector3(vec.x, vec.y, newZ);
        }
    }

    public static class ColorExtensions
    {
        public static Color WithAlpha(this Color c, float a)
        {
            c.a = a;
            return c;
        }

        public static Color Lighten(this Color c, float pct)
        {
            // Each channel moves toward 1 by pct, and Mathf.Lerp clamps pct to 0..1. For example,
            // r 0.2 at pct 0.5 becomes 0.6, and pct 2 gives 1. Alpha is unchanged.
            c.r = Mathf.Lerp(c.r, 1, pct);
            c.g = Mathf.Lerp(c.g, 1, pct);
            c.b = Mathf.Lerp(c.b, 1, pct);

            return c;
        }
    }



    public static class iTweenExt
    {
        public static void LinearPathMove(GameObject obj, Vector3[] path, float time, bool isLocal = true)
        {
            var totalDistance = 0f;

            for(int i = 1; i < path.Length; ++i)
            {
                totalDistance += Vector3.Distance(path[i-1], path[i]);      
            }

            // For example, the path (0,0,0), (3,0,0), (3,4,0) over time 2 gives a distance of 7
            // and a speed of 3.5. A one-point path gives speed 0.
            var speed = totalDistance / time;

            obj.AddComponent<LinearPathMover>()
               .StartMotion(path, speed, isLocal);
        }
    }
}
