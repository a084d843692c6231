/*
 * Builds a SeamStoreClient by making a new SeamClient, initializing it with region, stage,
 * endpoint URI, credentials and options, and wrapping the result. The four Build overloads chain
 * from fewest to most arguments. Each fills the gaps and calls the next, so every path ends in the
 * eight-argument overload.
 */
using System;
using Seam.SDK.Core;

namespace Seam.SDK.store
{
    public class SeamStoreClientBuilder
    {
        /// <summary>
        /// Defaults used only by the parameterless and options-only overloads; the longer overloads
        /// ignore them.
        /// </summary>
        private const String REGION = "us-east-1";
        private const String STAGE = "integration";
        private const string END_POINT = "https://store-us-east-1.backend-dev.example";
        private const String APP_ID = "YOUR_APP_ID";
        private const String APP_SECRET = "YOUR_APP_SECRET";
        private const String USER_SECRET = "YOUR_USER_SECRET";
        private const String MASTER_SECRET = ""; //  will be set if it's existing

        public SeamStoreClient Build()
        {
            // A fresh SeamOptions is made on each call, so no options instance is shared between
            // built clients.
            return Build(new SeamOptions());
        }

        public SeamStoreClient Build(SeamOptions options)
        {
            return Build(REGION, STAGE, END_POINT, APP_ID, APP_SECRET, USER_SECRET, MASTER_SECRET, options);
        }

        public SeamStoreClient Build(string region,
            string stage,
            string endpoint,
            string appId,
            string appSecret,
            string userSecret,
            SeamOptions options)
        {
            // Passes null for the master secret, whereas the options-only overload passes the
            // MASTER_SECRET constant.
            return Build(region, stage, endpoint, appId, appSecret, userSecret, null, options);
        }

        public SeamStoreClient Build(string region,
            string stage,
            string endpoint,
            string appId,
            string appSecret,
            string userSecret,
            string masterSecret,
            SeamOptions options)
        {
            // new Uri throws ArgumentNullException on a null endpoint and UriFormatException on
            // text that isn't an absolute URI, before any client is built. Each call creates its
            // own SeamClient.
            return new SeamStoreClient(new SeamClient().initializeWithOptions(region, stage, new Uri(endpoint), appId, appSecret, userSecret, masterSecret, options));
        }
    }
}
