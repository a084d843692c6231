/*
 * Carries the deviceId placed into the link route; a null id stops the call with a logged error.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.devices.Path
{
    [JsonSerialization]
    public class LinkPathObject
    {
        public LinkPathObject() {}

        public string deviceId
        {
            get;
            set;
        }

    }
}
