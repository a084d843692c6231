/*
 * Presenter contract for the scatter view: the view moves and reveals scatters on these events,
 * then reports back through ScattersInPosition and ScattersCompleted.
 */
using System;
using UnityEngine;

namespace Diamond
{
    public interface IDiamondRevealingScatterContainerPM : IDisposable
    {
        event Action<Vector2, int, string> MoveScatterFromPosition;

        event Action<int, ScatterInfo> RevealScatter;

        void ScattersInPosition();

        void ScattersCompleted();
    }
}
