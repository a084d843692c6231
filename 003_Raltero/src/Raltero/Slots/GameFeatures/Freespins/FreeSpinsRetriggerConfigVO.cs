/*
 * Serializable inspector settings for the free spins retrigger count-up. They cover whether the
 * feature is on, the tick interval, the tick sound and whether it plays on each tick, the easing,
 * and flags for including the base game win and doing an initial roll-up.
 */
using System;
using Scripts.Raltero.Slots.Animation;
using UnityEngine;

namespace  Raltero.Slots.GameFeatures.Freespins
{
    [Serializable]
    public class FreeSpinsRetriggerConfigVO
    {
        public bool hasRetriggerFeature;
        public float countupTimeInterval;
        public AudioClip countupAudioClip;
        public bool runningTotalShouldIncludeBaseGameWin;
        public bool shouldDoInitialRollUp;
        public bool playSoundEachTick;
        public EaseType easeType;
    }
}
