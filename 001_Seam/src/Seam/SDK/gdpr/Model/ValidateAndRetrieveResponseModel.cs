using System;
using Seam.SDK.Utils.Json;
using log4net;

namespace Seam.SDK.gdpr.Model {
    /// <summary>
    /// All fields are nullable; a null requiresOptIn means the server did not send it, which is not
    /// the same as false.
    /// </summary>
    [JsonSerialization]
    public class ValidateAndRetrieveResponseModel {
        /// <summary>
        /// Gets or Sets RequiresOptIn
        /// </summary>
        public bool? requiresOptIn { get; set; }
        /// <summary>
        /// Gets or Sets Version
        /// </summary>
        public int? version { get; set; }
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
