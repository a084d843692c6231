using System;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.SlidingWild
{
    [Serializable]
    public class SlidingWildVO
    {
        [SerializeField] public AnimationCurve SlidingCurve;                // the curve for this specific sliding wild.  what path does it take?
        /// <summary>
        /// Spacing between wild expansions, in seconds.
        /// </summary>
        [SerializeField] public float DelayBetweenExpansion = 0.5f;         // how much time between expansion sounds
        /// <summary>
        /// Spacing between wild slides, in seconds.
        /// </summary>
        [SerializeField] public float DelayBetweenSlides = 0.5f;            // how much time between sliding sounds
    }
}
