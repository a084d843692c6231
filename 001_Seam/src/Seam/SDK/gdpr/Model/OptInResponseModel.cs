using System;
using Seam.SDK.Utils.Json;
using log4net;

namespace Seam.SDK.gdpr.Model {
    /// <summary>
    /// Both fields are nullable, so a reply that omits a field leaves it null.
    /// </summary>
    [JsonSerialization]
    public class OptInResponseModel {
        /// <summary>
        /// Gets or Sets Version
        /// </summary>
        public int? version { get; set; }
        /// <summary>
        /// Gets or Sets Date
        /// </summary>
        public string date { get; set; }
    }
}
