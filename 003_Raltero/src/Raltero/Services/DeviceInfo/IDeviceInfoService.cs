/*
 * Declares one call that returns an IDeviceInfoModel for the device.
 */
using Frame.Device;

namespace Raltero.Services.DeviceInfo {
  public interface IDeviceInfoService {
    IDeviceInfoModel GetDeviceInfo();
  }
}
