using Seam.SDK.Utils.Json;
using log4net;

namespace Seam.SDK.gdpr.Model {
    /// <summary>
    /// Identifies one player; it has the same four id fields as the validate and opt-out requests.
    /// </summary>
    [JsonSerialization]
    public class OptInRequestModel {
        /// <summary>
        /// Gets or Sets Fbuid
        /// </summary>
        public string fbuid { get; set; }
        /// <summary>
        /// Gets or Sets GuestId
        /// </summary>
        public string guestId { get; set; }
        /// <summary>
        /// Gets or Sets RalteroUserId
        /// </summary>
        public string ralteroUserId { get; set; }
        /// <summary>
        /// Gets or Sets GigyaUserId
        /// </summary>
        public string gigyaUserId { get; set; }
    }
}
