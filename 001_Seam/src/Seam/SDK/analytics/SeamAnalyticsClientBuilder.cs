/*
 * Creates SeamAnalyticsClient objects. Build() and Build(options) fill the missing arguments from
 * the class constants, and the seven-argument form passes a null master secret. Every path ends in
 * the eight-argument form, which initializes a new SeamClient and wraps it.
 */
using System;
using Seam.SDK.Core;
using Seam.SDK.analytics;

namespace Seam.SDK.analytics
{
	public class SeamAnalyticsClientBuilder
	{
		/// <summary>
		/// Only the two shortest Build overloads use these defaults; the longer forms ignore them.
		/// </summary>
		const string REGION = "us-east-1";
		const string STAGE = "integration";
		const string END_POINT = "https://api-us-east-1.backend-dev.example";
		const string APP_ID = "YOUR_APP_ID";
        const string APP_SECRET = "YOUR_APP_SECRET";
		const string USER_SECRET = "YOUR_USER_SECRET";
		const string MASTER_SECRET = "";

		public SeamAnalyticsClient Build () {
			// Default SeamOptions are used when none are supplied.
			return this.Build (new SeamOptions ());
		}

		public SeamAnalyticsClient Build (SeamOptions options) {
			return this.Build (REGION, STAGE, END_POINT, APP_ID, APP_SECRET, USER_SECRET, MASTER_SECRET, options);
		}

		public SeamAnalyticsClient Build (string region, string stage, string endpoint, string appId, string appSecret, string userSecret, SeamOptions options) {
			// The master secret is null here, unlike the MASTER_SECRET constant used by
			// Build(options).
			return Build (region, stage, endpoint, appId, appSecret, userSecret, null, options);
		}

		/// <summary>
		/// The new SeamClient is constructed first; new Uri(endpoint) then throws for a null or
		/// malformed endpoint before initializeWithOptions runs.
		/// </summary>
		public SeamAnalyticsClient Build (string region, string stage, string endpoint, string appId, string appSecret, string userSecret, string masterSecret, SeamOptions options) {
			return new SeamAnalyticsClient (new SeamClient().initializeWithOptions (region, stage, new Uri(endpoint), appId, appSecret, userSecret, masterSecret, options));
		}
	}
}
