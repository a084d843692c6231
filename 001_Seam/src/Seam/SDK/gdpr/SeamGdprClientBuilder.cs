/*
 * Creates SeamGdprClient instances, each over its own newly initialized SeamClient; the shorter
 * overloads fall back to the built-in region, stage, endpoint and credential constants.
 */
using System;
using Seam.SDK.Core;
using log4net;
using SeamClient = Seam.SDK.Core.SeamClient;

namespace Seam.SDK.gdpr
{
    public class SeamGdprClientBuilder
    {
        private const string REGION = "us-east-1";
        private const string STAGE = "integration";
        private const string END_POINT = "https://api.gameservice.example";
        private const string APP_ID = "YOUR_APP_ID";
        private const string APP_SECRET = "YOUR_APP_SECRET";
        private const string USER_SECRET = "YOUR_USER_SECRET";
        private const string MASTER_SECRET = "";
        /// <summary>
        /// Uses default SeamOptions together with the built-in settings.
        /// </summary>
        public SeamGdprClient Build()
        {
            return Build(new SeamOptions());
        }

        public SeamGdprClient Build(SeamOptions options)
        {
            return Build(REGION, STAGE, END_POINT, APP_ID, APP_SECRET, USER_SECRET, MASTER_SECRET, options);
        }

        /// <summary>
        /// Passes null as the master secret, unlike the options-only overload, which passes the
        /// MASTER_SECRET constant.
        /// </summary>
        public SeamGdprClient Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, SeamOptions options) {
            return Build(region, stage, endpoint, appId, appSecret, userSecret, null, options);
        }

        public SeamGdprClient Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, string masterSecret, SeamOptions options) {
            // The endpoint is parsed by new Uri, which throws on a null or malformed string before
            // the client is initialized.
            return new SeamGdprClient(new SeamClient().initializeWithOptions(region, stage, new Uri(endpoint), appId, appSecret, userSecret, masterSecret, options));
        }
    }
}
