/*
 * Mock device info service whose GetDeviceInfo returns null on every call.
 */
using Frame.Device;

namespace Raltero.Services.DeviceInfo {
    public class DeviceInfoServiceMock : IDeviceInfoService {
        public IDeviceInfoModel GetDeviceInfo()
        {
            return null;
        }
    }
}
