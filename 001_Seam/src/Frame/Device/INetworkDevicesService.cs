/*
 * Registers or links the device, and SeamAnalyticsService reads DeviceId and waits for Registered
 * before it sends anything.
 */
using System;

namespace Frame.Device
{
	public interface INetworkDevicesService
	{
		string DeviceId { get; }

		void RegisterDevice(IDeviceInfoModel deviceInfoModel, Action callback = null);
		void LinkDevice(string sessionToken, Action callback = null);

		bool Registered { get; }
	}
}
