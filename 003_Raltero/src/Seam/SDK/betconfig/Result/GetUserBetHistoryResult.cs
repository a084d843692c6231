/*
 * Result of the get call; BetConfigResponseModel is filled only on an Ok response code and stays
 * null otherwise.
 */
using Seam.SDK.Core;
using Seam.SDK.Utils.Logging;
using Seam.SDK.Utils.Json;
using Seam.SDK.betconfig.Model;

namespace Seam.SDK.betconfig.Result {
    public class GetUserBetHistoryResult : SeamBaseResult {

        public BetConfigResponseModel BetConfigResponseModel { get; set; }

        public GetUserBetHistoryResult() {
		}
    }
}
