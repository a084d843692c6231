using System.Collections.Generic;
using Seam.SDK.Utils.Json;
using log4net;

namespace Seam.SDK.gdpr.Model {
    /// <summary>
    /// Each id kind is a list, so one request can name several records for delete or search.
    /// </summary>
    [JsonSerialization]
    public class DeleteUserEntityRequestModel {
        /// <summary>
        /// Gets or Sets Fbuid
        /// </summary>
        public List<string> fbuid { get; set; }
        /// <summary>
        /// Gets or Sets GuestId
        /// </summary>
        public List<string> guestId { get; set; }
        /// <summary>
        /// Gets or Sets RalteroUserId
        /// </summary>
        public List<string> ralteroUserId { get; set; }
        /// <summary>
        /// Gets or Sets GigyaUserId
        /// </summary>
        public List<string> gigyaUserId { get; set; }
    }
}
