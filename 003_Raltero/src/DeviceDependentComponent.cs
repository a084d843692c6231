using UnityEngine;

public class DeviceDependentComponent : MonoBehaviour {

    public ConfigModel.ENUM_DEVICE_TYPE deviceType;
}
