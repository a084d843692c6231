/*
 * Declares an orientation change event, plus a separate mock contract with the same event and a
 * ForceOrientation call; neither interface extends the other.
 */
using System;

namespace Raltero.Modules.DeviceOrientation
{
    public interface IOrientationService
    {
        event Action<UnityEngine.ScreenOrientation> ScreenOrientationChanged;
    }

    public interface IOrientationServiceMock
    {
        event Action<UnityEngine.ScreenOrientation> ScreenOrientationChanged;
        void ForceOrientation(UnityEngine.ScreenOrientation screenOrientation);
    }
}
