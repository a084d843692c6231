/*
 * Marks a GameObject with a device type for other code to read.
 */
using UnityEngine;
using com.norvedor.videobingo;

public class DeviceDependentComponent : MonoBehaviour {

    public ConfigModel.ENUM_DEVICE_TYPE deviceType;
}
