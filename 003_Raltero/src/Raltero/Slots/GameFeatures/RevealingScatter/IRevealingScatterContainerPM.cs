/*
 * Raises an event to move a scatter from a Vector2 position with an int, and another to reveal a
 * scatter by int with a ScatterInfo. Callers report back through ScattersInPosition and
 * ScattersCompleted.
 */
namespace Raltero.Slots.GameFeatures.RevealingScatter {
    using System;
    using UnityEngine;

    public interface IRevealingScatterContainerPM {
        event Action<Vector2, int> MoveScatterFromPosition;

        event Action<int, ScatterInfo> RevealScatter;

        void ScattersInPosition();

        void ScattersCompleted();
    }
}
