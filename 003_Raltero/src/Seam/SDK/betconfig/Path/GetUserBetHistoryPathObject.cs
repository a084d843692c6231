/*
 * Holds the balance string put into the get call's path; null stops that call before any request.
 */
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;
using Seam.SDK.Utils.Logging;

namespace Seam.SDK.betconfig.Path {
    [JsonSerialization]
    public class GetUserBetHistoryPathObject {

        public GetUserBetHistoryPathObject() {
        }

        public string balance { get; set; }

    }
}
