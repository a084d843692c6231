using UnityEngine;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// Shows the device dependent parts built for the current device type and hides the others.
    /// </summary>
    public class InitDeviceLayoutCommand : VBCommand
    {
        public override void Execute()
        {
            base.Execute();
            DeviceDependentComponent[] deviceDependentComponents = Object.FindObjectsOfType<DeviceDependentComponent>();
            foreach (var c in deviceDependentComponents)
            {
                c.gameObject.SetActive(c.deviceType == ConfigModel.DeviceType);
            }
        }
    }
}
