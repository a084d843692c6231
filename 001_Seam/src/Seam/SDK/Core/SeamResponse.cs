/*
 * Holds an HTTP status code and the raw JSON response body together, both fixed at construction
 * and read-only afterwards.
 */
namespace Seam.SDK.Core {
    public class SeamResponse {
        private readonly long responseCode;
        private readonly string json;

        public SeamResponse(long responseCode, string json) {
            this.responseCode = responseCode;
            this.json = json;
        }

        public string Json => json;
        public long ResponseCode => responseCode;
    }
}
