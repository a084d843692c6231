/*
 * Serializable settings block, edited in the Unity inspector and read-only at runtime. It supplies
 * the token prefab, the flight time, a fallback destination and three curves.
 * FlyingTokenController copies these values in its constructor and evaluates the curves each frame
 * at normalised progress from 0 to 1.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.FlyingTokens.Models
{
    [Serializable]
    public class FlyingTokenConfig
    {
        [SerializeField]
        [Tooltip("Prefab used for instantiating all tokens")]
        private FlyingTokenView _tokenPrefab;

        [Space]
        [SerializeField]
        [Tooltip("How long a token takes to reach its destination (in seconds)")]
        private float _duration;

        [Space]
        [SerializeField]
        [Tooltip("The destination position used if the BalanceBox or WinBox position cannot be found (world space)")]
        private Vector2 _defaultDestination;

        [SerializeField]
        private Vector2 _defaultDestinationWebGL = new Vector2(-5f, 3.54f);

        [Space]
        [SerializeField]
        [Tooltip("Move along destination path\nX-axis must start at 0 and end at 1\nY-axis must start at 0 and end at 1")]
        private AnimationCurve _moveCurve;

        [Space]
        [SerializeField]
        [Tooltip("Scale along destination path\nX-axis must start at 0 and end at 1\nY-axis usually starts at 0 and ends at 0")]
        private AnimationCurve _scaleCurve;

        [Space]
        [SerializeField]
        [Tooltip("Perpendicular offset along destination path\nX-axis must start at 0 and end at 1\nY-axis must start at 0 and end at 0")]
        private AnimationCurve _offsetCurve;

        [SerializeField]
        [Tooltip("Offset multipler along destination path\nMultiplies the 'offset curve'")]
        private float _offsetCurveMultiplier = 1;

        public FlyingTokenView TokenPrefab => _tokenPrefab;
        public float Duration => _duration;
        public Vector2 DefaultDestination => _defaultDestination;
        public Vector2 DefaultDestinationWebGL => _defaultDestinationWebGL;
        public AnimationCurve MoveCurve => _moveCurve;
        public AnimationCurve ScaleCurve => _scaleCurve;
        public AnimationCurve OffsetCurve => _offsetCurve;
        public float OffsetCurveMultiplier => _offsetCurveMultiplier;
    }
}
