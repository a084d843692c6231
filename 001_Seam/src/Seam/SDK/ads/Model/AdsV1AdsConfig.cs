using System;
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.ads.Model
{
    /// <summary>
    /// An ads configuration as sent to and read from the ads service.
    /// </summary>
    [JsonSerialization]
    public class AdsV1AdsConfig
    {
        public AdsV1AdsConfig()
        {
        }
    }
}
