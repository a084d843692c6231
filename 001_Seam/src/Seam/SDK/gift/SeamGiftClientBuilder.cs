/*
 * Creates SeamGiftClient instances by initializing a new SeamClient with initializeWithOptions and
 * wrapping it. The shorter Build overloads fill in the class constants and, when none are given,
 * default SeamOptions. Each call yields its own client with its own SeamClient.
 */
using System;
using Seam.SDK.Core;
using Seam.SDK.Security;

namespace Seam.SDK.gift {
public class SeamGiftClientBuilder {

  private const string REGION = "us-east-1";
  private const string STAGE = "integration";
  private const string END_POINT = "https://game-us-east-1.game-dev.example";
  private const string APP_ID = "YOUR_APP_ID";
  private const string APP_SECRET = "YOUR_APP_SECRET";
  private const string USER_SECRET = "YOUR_USER_SECRET";
  private const string MASTER_SECRET = "";

  /// <summary>
  /// Uses a fresh default SeamOptions together with all the class constants.
  /// </summary>
  public SeamGiftClient Build() {
    return Build(new SeamOptions());
  }

  public SeamGiftClient Build(SeamOptions options) {
    return Build(REGION, STAGE, END_POINT, APP_ID, APP_SECRET, USER_SECRET, MASTER_SECRET, options);
  }

  /// <summary>
  /// Passes null as the master secret, unlike the constant-based overload, which passes
  /// MASTER_SECRET.
  /// </summary>
  public SeamGiftClient Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, SeamOptions options) {
    return Build(region, stage, endpoint, appId, appSecret, userSecret, null, options);
  }

  /// <summary>
  /// endpoint is parsed with new Uri, which throws UriFormatException for a malformed string and
  /// ArgumentNullException for null before any client exists.
  /// </summary>
  public SeamGiftClient Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, string masterSecret, SeamOptions options) {
    return new SeamGiftClient(new SeamClient().initializeWithOptions(region, stage, new Uri(endpoint), appId, appSecret, userSecret, masterSecret, options));
  }
}
}
