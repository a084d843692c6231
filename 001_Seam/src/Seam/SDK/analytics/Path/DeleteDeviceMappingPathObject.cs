/*
 * Holds the deviceId that deleteDeviceMapping swaps into its URL; with a null deviceId that call
 * logs an error and stops.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.analytics.Path
{
    [JsonSerialization]
    public class DeleteDeviceMappingPathObject
    {
        public DeleteDeviceMappingPathObject()
        {
        }
        public string deviceId {get; set;}
    }
}
