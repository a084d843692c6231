/*
 * Creates a SeamFeatureconfigClient by initializing a new SeamClient with a region, stage,
 * endpoint, app id and secrets. The shorter Build overloads fill the missing arguments from the
 * class constants and a fresh SeamOptions, then delegate down to the eight-argument form.
 */
using Seam.SDK.Core;
using System;

namespace Seam.SDK.featureconfig
{
    public class SeamFeatureconfigClientBuilder
    {
        const string REGION = "us-east-1";
        const string STAGE = "integration";
        const string END_POINT = "https://app-us-east-1.app-dev.example";
        const string APP_ID = "YOUR_APP_ID";
        const string APP_SECRET = "YOUR_APP_SECRET";
        const string USER_SECRET = "YOUR_USER_SECRET";
        const string MASTER_SECRET = "";

        public SeamFeatureconfigClient Build()
        {
            return Build(new SeamOptions());
        }

        public SeamFeatureconfigClient Build(SeamOptions options)
        {
            return Build(REGION, STAGE, END_POINT, APP_ID, APP_SECRET, USER_SECRET, MASTER_SECRET, options);
        }

        public SeamFeatureconfigClient Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, SeamOptions options)
        {
            // Passes null as the master secret rather than the MASTER_SECRET constant that the
            // options-only overload uses.
            return Build(region, stage, endpoint, appId, appSecret, userSecret, null, options);
        }
        public SeamFeatureconfigClient Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, string masterSecret, SeamOptions options)
        {
            // new Uri(endpoint) throws on a malformed or null endpoint before any SeamClient
            // setup.
            return new SeamFeatureconfigClient(new SeamClient().initializeWithOptions(region, stage, new Uri(endpoint), appId, appSecret, userSecret, masterSecret, options));
        }
    }
}
