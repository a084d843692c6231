/*
 * Signal that names an animator trigger for wild tiles; null coordinates, the default, means all
 * current tiles.
 */
using UnityEngine;

namespace WildSavanna
{
    public class WildAnimationSignal
    {
        public string Trigger { get; private set; }
        public Vector2[] Coordinates { get; private set; }

        public WildAnimationSignal(string trigger, Vector2[] coordinates = null)
        {
            Trigger = trigger;
            Coordinates = coordinates;
        }
    }
}
