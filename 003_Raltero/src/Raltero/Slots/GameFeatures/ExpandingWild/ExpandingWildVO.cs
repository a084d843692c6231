/*
 * Tuning for expanding wilds; the slide curve's last key time sets the slide duration, and the
 * delay staggers successive expansions.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.ExpandingWild
{
    [Serializable]
    public class ExpandingWildVO
    {
        [SerializeField]
        public string wildSymbolID;
        
        [SerializeField]
        public AnimationCurve SlidingCurve;
        
        [SerializeField]
        public float DelayBetweenExpansion = 0.5f;
    }
}
