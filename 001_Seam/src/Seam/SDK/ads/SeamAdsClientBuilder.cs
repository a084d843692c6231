/*
 * Builds a SeamAdsClient around a newly initialized SeamClient. The overloads chain down to the
 * eight-argument Build: the parameterless one supplies new SeamOptions, the options-only one fills
 * region, stage, endpoint, app id and the secrets from the constants below, and the seven-argument
 * one passes a null master secret.
 */
using System;

using Seam.SDK.Core;

namespace Seam.SDK.ads
{
	/// <summary>
	/// Builds a SeamAdsClient on a new SeamClient; the parameterless overloads fall back to the
	/// constants below.
	/// </summary>
	public class SeamAdsClientBuilder
	{
		private const string REGION = "us-east-1";
		private const string STAGE = "integration";
		private const string END_POINT = "https://app-us-east-1.app-dev.example";
		private const string APP_ID = "YOUR_APP_ID";
		private const string APP_SECRET = "YOUR_APP_SECRET";
		private const string USER_SECRET = "YOUR_USER_SECRET";
		private const string MASTER_SECRET = "";

		public SeamAdsClient Build()
		{
			return Build(new SeamOptions());
		}

		public SeamAdsClient Build(SeamOptions options)
		{
			return Build(REGION, STAGE, END_POINT, APP_ID, APP_SECRET, USER_SECRET, MASTER_SECRET, options);
		}

		public SeamAdsClient Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, SeamOptions options)
		{
			return Build(region, stage, endpoint, appId, appSecret, userSecret, null, options);
		}

		public SeamAdsClient Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, string masterSecret, SeamOptions options)
		{
			// The endpoint string is parsed by new Uri, so a null or malformed endpoint throws
			// here, before any SeamClient is initialized.
			return new SeamAdsClient(
				new SeamClient()
						.initializeWithOptions(
								region,
								stage,
								new Uri(endpoint),
								appId,
								appSecret,
								userSecret,
								masterSecret,
								options
						)
			);
		}
	}
}
