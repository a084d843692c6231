/*
 * Builds a SeamFeatureconfigExtendedClient by initializing a new SeamClient from the given
 * settings and wrapping it, so callers get the client that merges default configuration entries.
 */
using System;
using Seam.SDK.Core;
using Seam.SDK.featureconfig.Model;
using log4net;

using SeamClient = Seam.SDK.Core.SeamClient;

namespace Seam.SDK.featureconfig
{
    public class SeamFeatureconfigExtendedClientBuilder
    {
        /// <summary>
        /// Passes null as the master secret.
        /// </summary>
        public SeamFeatureconfig Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, SeamOptions options) {
            return Build(region, stage, endpoint, appId, appSecret, userSecret, null, options);
        }

        public SeamFeatureconfig Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, string masterSecret, SeamOptions options) {
            // The new Uri call throws on a null or malformed endpoint before the client is
            // initialized.
            return new SeamFeatureconfigExtendedClient(new SeamClient().initializeWithOptions(region, stage, new Uri(endpoint), appId, appSecret, userSecret, masterSecret, options));
        }
    }
}
