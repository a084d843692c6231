/*
 * Creates SeamProgressionClient instances, each wrapping a new SeamClient initialized with region,
 * stage, endpoint URI, app id, app and user secrets, a master secret and SeamOptions. Every
 * overload funnels into the eight-argument Build. The shorter ones fill in the builder's private
 * preset fields and a new default SeamOptions. The endpoint string is parsed with new Uri, which
 * throws UriFormatException for a malformed value.
 */
using Seam.SDK.Core;
using System;

namespace Seam.SDK.progression {

    public class SeamProgressionClientBuilder {
        private string REGION = "us-east-1";
        private string STAGE = "integration";
        private string END_POINT = "https://progression-us-east-1.backend.example";
        private string APP_ID = "YOUR_APP_ID";
        private string APP_SECRET = "YOUR_APP_SECRET";
        private string USER_SECRET = "YOUR_USER_SECRET";
        private string MASTER_SECRET = "";
        public SeamProgressionClient Build() {
            return this.Build(new SeamOptions());
        }

        public SeamProgressionClient Build(SeamOptions options) {
            return Build(this.REGION, this.STAGE, this.END_POINT, this.APP_ID, this.APP_SECRET, this.USER_SECRET, this.MASTER_SECRET, options);
        }

        public SeamProgressionClient Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, SeamOptions options) {
            // Passes null as the master secret rather than the builder's MASTER_SECRET field.
            return Build(region, stage, endpoint, appId, appSecret, userSecret, null, options);
        }

        public SeamProgressionClient Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, string masterSecret, SeamOptions options) {
            return new SeamProgressionClient(new SeamClient().initializeWithOptions(region, stage, new Uri(endpoint), appId, appSecret, userSecret, masterSecret, options));
        }
    }
}
