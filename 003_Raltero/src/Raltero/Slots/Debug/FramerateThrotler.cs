/*
 * Randomly stalls frames: on about ProbabilityXFrame of frames it blocks the main thread for
 * MinMsAdded up to MaxMsAdded−1 milliseconds.
 */
using UnityEngine;
using System.Threading;


namespace Raltero.Slots.Debug {
    public class FramerateThrotler : MonoBehaviour {
        [Range(0f, 1f)]
        public float ProbabilityXFrame;
        public int MinMsAdded;
        public int MaxMsAdded;

        void Update() {
            if (Random.value > 1-ProbabilityXFrame) {
                Thread.Sleep(Random.RandomRange(MinMsAdded, MaxMsAdded));
            }
        }
    }
}
