/*
 * Serializable timing and curve settings for one reel's spin animation. A speed up phase is driven
 * by one curve, the reel then holds a top speed in tiles per second, and a stop phase is driven by
 * a second curve, with a minimum spin time and delays alongside. Values come from the Unity
 * inspector or the full constructor and are exposed read-only through IReelSpinAnimationConfig.
 * The stop curve is always read negated, and Clone gives a copy with its own curves so that lists
 * of configs can be filled from one template.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.Reels.Data
{
    [Serializable]
    public class ReelSpinAnimationConfigVO : IReelSpinAnimationConfig
    {
        #region Speed up values
        [SerializeField]
        private AnimationCurve speedUpCurve;

        [SerializeField]
        private float speedUpSeconds;

        [SerializeField]
        private float speedUpDelaySeconds;
        #endregion

        #region Slow down values
        [SerializeField]
        private AnimationCurve stopCurve;

        [SerializeField]
        private float slowDownSeconds;

        /// <summary>
        /// Exposed as SpinningTilesPerSecond rather than under the field's own name.
        /// </summary>
        [SerializeField]
        private float topTilesPerSecondSpeed;
        #endregion

        #region Stop
        [SerializeField]
        private float minimumSpinSeconds;

        [SerializeField]
        private float stopDelaySeconds;

        [SerializeField]
        private float stopSeconds;
        #endregion

        #region Getters
        /// <summary>
        /// Tile position where the position 0 stops.
        /// </summary>
        public float SlowDownTileOffset
        {
            // Same value as StopEvaluate(0). For example, with a stop curve starting at 3, the
            // offset is -3.
            get { return -stopCurve.Evaluate(0); }
        }

        public float StopDelaySeconds
        {
            get { return stopDelaySeconds; }
        }

        public float SpeedUpSeconds
        {
            get { return speedUpSeconds; }
        }

        public float StopSeconds
        {
            get { return stopSeconds; }
        }

        public float SpeedUpDelaySeconds
        {
            get { return speedUpDelaySeconds; }
        }

        public float SlowDownSeconds
        {
            get { return slowDownSeconds; }
        }

        public float SpinningTilesPerSecond
        {
            get { return topTilesPerSecondSpeed; }
        }

        public float MinimumSpinSeconds
        {
            get { return minimumSpinSeconds; }
        }

        #endregion

        public float SpeedUpEvaluate(float time)
        {
            // Returns the curve value unchanged, unlike StopEvaluate.
            return speedUpCurve.Evaluate(time);
        }

        public float StopEvaluate(float time)
        {
            // The stop curve is negated on every read, so a curve authored rising from 0 to 2
            // yields tile positions from 0 down to -2.
            return -stopCurve.Evaluate(time);
        }

        /// <summary>
        /// Leaves both curves null for Unity serialization to fill. The evaluate methods,
        /// SlowDownTileOffset and Clone need them set before use.
        /// </summary>
        public ReelSpinAnimationConfigVO() { }

        public ReelSpinAnimationConfigVO(AnimationCurve speedUpCurve, AnimationCurve stopCurve, float speedUpSeconds, float speedUpDelaySeconds, float slowDownSeconds, float topTilesPerSecondSpeed, float minimumSpinSeconds, float stopDelaySeconds, float stopSeconds)
        {
            this.speedUpCurve = speedUpCurve;
            this.stopCurve = stopCurve;
            this.speedUpSeconds = speedUpSeconds;
            this.speedUpDelaySeconds = speedUpDelaySeconds;
            this.slowDownSeconds = slowDownSeconds;
            this.topTilesPerSecondSpeed = topTilesPerSecondSpeed;
            this.minimumSpinSeconds = minimumSpinSeconds;
            this.stopDelaySeconds = stopDelaySeconds;
            this.stopSeconds = stopSeconds;
        }

        public ReelSpinAnimationConfigVO Clone()
        {
            // Builds new AnimationCurve objects from the keyframes, so the clone does not share
            // curve objects with this instance. The float settings are copied as values.
            return new ReelSpinAnimationConfigVO(new AnimationCurve(speedUpCurve.keys), new AnimationCurve(stopCurve.keys), speedUpSeconds, speedUpDelaySeconds, slowDownSeconds, topTilesPerSecondSpeed, minimumSpinSeconds, stopDelaySeconds, stopSeconds);
        }
    }
}
