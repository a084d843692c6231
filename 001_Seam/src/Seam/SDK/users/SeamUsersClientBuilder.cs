/*
 * Builds a SeamUsersClient through a chain of Build overloads. Each overload fills in defaults and
 * calls the next one. The eight-argument form creates a SeamClient, calls initializeWithOptions on
 * it and wraps the result in a SeamUsersClient.
 */
using Seam.SDK.Core;
using Seam.SDK.users.Result;
using System;

namespace Seam.SDK.users
{
    public class SeamUsersClientBuilder
    {
        private const string REGION = "us-east-1";
        private const string STAGE = "integration";
        private const string END_POINT = "https://api-us-east-1.service-dev.example";
        private const string APP_ID = "YOUR_APP_ID";
        private const string APP_SECRET = "YOUR_APP_SECRET";
        private const string USER_SECRET = "YOUR_USER_SECRET";
        private const string MASTER_SECRET = "";

        public SeamUsersClient Build()
        {
            return Build(new SeamOptions());
        }

        public SeamUsersClient Build(SeamOptions options)
        {
            return Build(REGION, STAGE, END_POINT, APP_ID, APP_SECRET, USER_SECRET, MASTER_SECRET, options);
        }

        /// <summary>
        /// Passes null as the master secret. Build(options) passes the MASTER_SECRET constant
        /// instead.
        /// </summary>
        public SeamUsersClient Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, SeamOptions options)
        {
            return Build(region, stage, endpoint, appId, appSecret, userSecret, null, options);
        }

        /// <summary>
        /// new Uri throws if endpoint is null or is not an absolute URI, so a bad endpoint fails
        /// here before any client is built.
        /// </summary>
        public SeamUsersClient Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, string masterSecret, SeamOptions options)
        {
            return new SeamUsersClient(new SeamClient().initializeWithOptions(region, stage, new Uri(endpoint), appId, appSecret, userSecret, masterSecret, options));
        }
    }
}
