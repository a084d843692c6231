/*
 * Makes a rewards client from connection settings that either the caller gives or the class
 * constants supply. The shorter overloads pass their values down the chain, and the last one
 * creates a new SeamClient on each call, initialises it with the settings and options, and wraps
 * it.
 */
using System;
using Seam.SDK.Core;
using Seam.SDK.rewards;

namespace Seam.SDK.rewards
{
	/// <summary>
	/// Builds a SeamRewardsClient around a new SeamClient. Every overload ends in the
	/// eight-argument Build.
	/// </summary>
	public class SeamRewardsClientBuilder
	{
		/// <summary>
		/// Defaults for the two overloads that take no connection arguments.
		/// </summary>
		const string REGION = "us-east-1";
		const string STAGE = "integration";
		const string END_POINT = "https://api-us-east-1.backend-dev.example";
		const string APP_ID = "YOUR_APP_ID";
        const string APP_SECRET = "YOUR_APP_SECRET";
		const string USER_SECRET = "YOUR_USER_SECRET";
		const string MASTER_SECRET = "YOUR_MASTER_SECRET";

		public SeamRewardsClient Build () {
			return this.Build (new SeamOptions ());
		}

		public SeamRewardsClient Build (SeamOptions options) {
			return this.Build (REGION, STAGE, END_POINT, APP_ID, APP_SECRET, USER_SECRET, MASTER_SECRET, options);
		}

		public SeamRewardsClient Build (string region, string stage, string endpoint, string appId, string appSecret, string userSecret, SeamOptions options) {
			// No master secret is taken here, so null is passed, while the options-only overload
			// passes MASTER_SECRET.
			return Build (region, stage, endpoint, appId, appSecret, userSecret, null, options);
		}

		public SeamRewardsClient Build (string region, string stage, string endpoint, string appId, string appSecret, string userSecret, string masterSecret, SeamOptions options) {
			return new SeamRewardsClient (new SeamClient().initializeWithOptions (region, stage, new Uri(endpoint), appId, appSecret, userSecret, masterSecret, options));
		}
	}
}
