using Seam.SDK.Utils.Json;
using log4net;

namespace Seam.SDK.gdpr.Model {
    /// <summary>
    /// Body of the call that creates a terms entity: the terms text and its url.
    /// </summary>
    [JsonSerialization]
    public class GDPREntityRequestModel {
        /// <summary>
        /// Gets or Sets Terms
        /// </summary>
        public string terms { get; set; }
        /// <summary>
        /// Gets or Sets Url
        /// </summary>
        public string url { get; set; }
    }
}
