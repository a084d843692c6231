/*
 * Creates SeamDevicesClient instances, each wrapping a new SeamClient that is set up through
 * initializeWithOptions. The shorter Build overloads fill in the builder's fixed region, stage,
 * endpoint, app id and secrets, and a fresh SeamOptions, then call the full overload. Every call
 * returns a separate client.
 */
using System;
using UnityEngine;
using Seam.SDK.Core;

namespace Seam.SDK.devices
{
    public class SeamDevicesClientBuilder
    {
        private readonly string REGION = "us-east-1";
        private readonly string STAGE = "integration";
        private readonly string END_POINT = "https://app-us-east-1.app-dev.example";
        private readonly string APP_ID = "YOUR_APP_ID";
        private readonly string APP_SECRET = "YOUR_APP_SECRET";
        private readonly string USER_SECRET = "YOUR_USER_SECRET";
        private readonly string MASTER_SECRET = "";

	/// <summary>
	/// Builds Seam.SDK.devices.SeamDevicesClient using default settings.
	/// </summary>
        public SeamDevicesClient Build()
        {
            return Build(new SeamOptions());
        }

        public SeamDevicesClient Build(SeamOptions options)
        {
            return Build(REGION, STAGE, END_POINT, APP_ID, APP_SECRET, USER_SECRET, MASTER_SECRET, options);
        }

        public SeamDevicesClient Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, SeamOptions options)
        {
            // Passes a null master secret instead of the builder's default one.
            return Build(region, stage, endpoint, appId, appSecret, userSecret, null, options);
        }

        public SeamDevicesClient Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, string masterSecret, SeamOptions options)
        {
            // The endpoint string is parsed with new Uri, so a malformed or relative address
            // throws UriFormatException here, before any client is created.
            return new SeamDevicesClient(new SeamClient().initializeWithOptions(region, stage, new Uri(endpoint), appId, appSecret, userSecret, masterSecret, options));
        }
    }
}
