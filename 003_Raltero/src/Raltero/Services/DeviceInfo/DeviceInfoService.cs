/*
 * Adapter that returns the device info model straight from the Frame device service given to its
 * constructor, asking Frame anew on each call.
 */
using Frame.Device;

namespace Raltero.Services.DeviceInfo {
    public class DeviceInfoService : IDeviceInfoService{
        private readonly Frame.Device.IDeviceInfoService _deviceInfo;

        public DeviceInfoService(Frame.Device.IDeviceInfoService deviceInfo) {
            _deviceInfo = deviceInfo;
        }

        public IDeviceInfoModel GetDeviceInfo()
        {
            return _deviceInfo.GetDeviceInfo();
        }
    }
}
