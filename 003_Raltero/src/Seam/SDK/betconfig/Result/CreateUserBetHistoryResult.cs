/*
 * Result of the update call; it adds no payload beyond the SeamResponse that the client sets.
 */
using Seam.SDK.Core;
using Seam.SDK.Utils.Logging;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.betconfig.Result {
    public class CreateUserBetHistoryResult : SeamBaseResult {

        public CreateUserBetHistoryResult() {
		}
    }
}
