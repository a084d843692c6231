/*
 * Serializable waypoint: the target transform, an optional look target with its turn time, a stop
 * flag, and enter and leave events.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Raltero.Modules.Utility
{
    [System.Serializable]
    public class PathPoint
    {
        public Transform Point;
        public Transform LookTarget;
        public float LookTime;
        public bool Stop;

        public UnityEvent OnPointEnter;
        public UnityEvent OnPointLeave;
    }
}
