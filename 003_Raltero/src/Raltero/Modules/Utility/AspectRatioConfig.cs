/*
 * Serializable pairing of an aspect ratio with candidate local positions and scales.
 */
using System;
using UnityEngine;

namespace Raltero.Modules.Utility
{
    [Serializable]
    public class AspectRatioConfig
    {
        public AspectRatio AspectRatio;
        public Vector3[] Position;
        public Vector3[] Scale;
    }
}
