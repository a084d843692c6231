/*
 * Orchestration task that registers the current device info with the network devices service and
 * completes once the first registration attempt reports back, whether it succeeded or failed; any
 * retries continue after the task has completed.
 */
using Frame.Orchestration;
using Frame.Orchestration.Serializable;

namespace Frame.Device
{
    [Task("SendDeviceInfoToSeam", "Frame.Device")]
    public class SendDeviceInfoToSeamTask : TimedAbstractTask
    {
        private IDeviceInfoService _deviceInfoService;

        private INetworkDevicesService _networkDevicesService;

        public SendDeviceInfoToSeamTask(IDeviceInfoService deviceInfoService, INetworkDevicesService networkDevicesService)
        {
            _deviceInfoService = deviceInfoService;
            _networkDevicesService = networkDevicesService;
        }

        public override void Execute()
        {
            base.Execute();
            _networkDevicesService.RegisterDevice(_deviceInfoService.GetDeviceInfo(), () =>
            {
                Complete();
            });
        }
    }
}
