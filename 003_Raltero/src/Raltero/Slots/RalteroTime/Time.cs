/*
 * Gives callers the frame's delta time in seconds, or zero while the injected pause model reports
 * the game paused.
 */
using Raltero.Slots.GameIntegration.Model;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.RalteroTime
{
    public class Time : ITime
    {
        [Inject] IGamePauseModel model;

        public float GetTimeDeltaInSeconds()
        {
            if (model.IsPaused)
                return 0;

            return UnityEngine.Time.deltaTime;
        }
    }
}
