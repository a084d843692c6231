/*
 * Holds one AnimationCurve in a serializable class, so a curve parameter can be written to JSON
 * and read back by BaseSerializableSequenceElement.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.GameStates.SerializableConfig
{
    [Serializable]
    public class AnimationCurveSerializableWrapper
    {
        public AnimationCurve AnimationCurve;

        public AnimationCurveSerializableWrapper(AnimationCurve fadeCurve)
        {
            this.AnimationCurve = fadeCurve;
        }
    }
}
