/*
 * Polls Screen.orientation on a UniRx interval timer and raises ScreenOrientationChanged with the
 * new value whenever it differs from the last value seen. The orientation is captured at
 * construction, so a change is reported only when the screen actually rotates after the service is
 * created.
 */
using System;
using UnityEngine;
using Frame.Orchestration;
using UniRx;

namespace Raltero.Modules.DeviceOrientation
{
    public class OrientationService : IOrientationService
    {
        public event Action<ScreenOrientation> ScreenOrientationChanged;
        private ScreenOrientation _currentScreenOrientation;

        public OrientationService(int orientationCheckIntervalMs)
        {
            _currentScreenOrientation = Screen.orientation;
            Observable.Interval(TimeSpan.FromMilliseconds(orientationCheckIntervalMs)).Subscribe(CheckOrientation);
        }

        /// <summary>
        /// The tick count passed by the interval is ignored; only the comparison with the stored
        /// orientation matters.
        /// </summary>
        private void CheckOrientation(long timespan)
        {
            if (_currentScreenOrientation != Screen.orientation)
            {
                _currentScreenOrientation = Screen.orientation;
                ScreenOrientationChanged?.Invoke(_currentScreenOrientation);
            }
        }
    }
}
