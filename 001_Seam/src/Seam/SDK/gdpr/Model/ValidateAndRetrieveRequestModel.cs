using Seam.SDK.Utils.Json;
using log4net;

namespace Seam.SDK.gdpr.Model {
    /// <summary>
    /// Identifies one player whose current terms status is being checked.
    /// </summary>
    [JsonSerialization]
    public class ValidateAndRetrieveRequestModel {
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
