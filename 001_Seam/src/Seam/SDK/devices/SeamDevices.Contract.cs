using System;
using System.Collections.Generic;
using Seam.SDK.devices;
using Seam.SDK.devices.Model;
using Seam.SDK.devices.Path;
using Seam.SDK.devices.Result;

namespace Seam.SDK.devices
{
    /// <summary>
    /// Contract for device registration and lookup. Results arrive only through the optional
    /// callback.
    /// </summary>
    public partial interface SeamDevices
    {
    }
}
