/*
 * Builds SeamJackpotsClient instances by creating and initializing a SeamClient. The shorter Build
 * overloads fill gaps from the private constants or null and forward down to the eight-argument
 * form, which does the actual work.
 */
namespace Seam.SDK.jackpots{

using System;
using Seam.SDK.Core;

    public class SeamJackpotsClientBuilder {

        /// <summary>
        /// Defaults used only by Build() and Build(SeamOptions); the longer overloads take every
        /// value from their arguments instead.
        /// </summary>
        private const string  REGION = "us-east-1";
        private const string  STAGE = "integration";
        private const string  END_POINT = "https://jackpots-api.example";
        private const string  APP_ID = "YOUR_APP_ID";
        private const string  APP_SECRET = "YOUR_APP_SECRET";
        private const string  USER_SECRET = "YOUR_USER_SECRET";
        private const string  MASTER_SECRET = "";

        public SeamJackpotsClient Build()
        {
            // Uses a default SeamOptions along with the constant settings.
            return Build(new SeamOptions());
        }
        public SeamJackpotsClient Build(SeamOptions options)
        {
            return Build(REGION, STAGE, END_POINT, APP_ID, APP_SECRET, USER_SECRET, MASTER_SECRET, options);
        }
        public SeamJackpotsClient Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, SeamOptions options)
        {
            // Forwards with null as masterSecret.
            return Build(region, stage, endpoint, appId, appSecret, userSecret, null, options);
        }
        public SeamJackpotsClient Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, string masterSecret, SeamOptions options)
        {
            // new Uri(endpoint) throws for a null or malformed endpoint before any client exists.
            // Each call builds its own SeamClient, so OperateAsMaster set on one built client does
            // not reach another.
            SeamClient seamClient = new SeamClient().initializeWithOptions(region, stage, new Uri(endpoint), appId, appSecret, userSecret, masterSecret, options);
            return new SeamJackpotsClient(seamClient);
        }

    }
}
