/*
 * Test double that raises ScreenOrientationChanged with whatever orientation is forced, without
 * any real device rotation.
 */
using System;
using UnityEngine;

namespace Raltero.Modules.DeviceOrientation
{
    public class OrientationServiceMock : IOrientationServiceMock
    {
        public event Action<ScreenOrientation> ScreenOrientationChanged;
        
        public void ForceOrientation(ScreenOrientation screenOrientation)
        {
            ScreenOrientationChanged?.Invoke(screenOrientation);
        }
    }
}
