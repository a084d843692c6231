/*
 * Holds the endpoint, region, stage, app id, the app, user and master secrets, and the options
 * that requests are sent with. It is filled by the initialize methods, which all end in
 * initializeWithOptions. Its request methods pass the client itself to SeamRequest. Secret picks
 * the stored secret a request uses from a mode constant and whether a session token is present,
 * and the master flag overrides both.
 */
using System;
using Seam.SDK.Utils;

namespace Seam.SDK.Core
{
    public class SeamClient
    {
	/// <summary>
	/// These mode values go to Secret and to the request methods. MASTER has no case of its own in
	/// Secret, so without the master flag it falls to the default and gives the app secret.
	/// </summary>
	public const int APP = 1;
        public const int USER = 2;
        public const int MASTER = 3;
        public const int USERAPP = 4;

	private string region;
        private string stage;
        private Uri endpoint;
        private string appId;
        private string appSecret;
        private string userSecret;
        private string masterSecret;
        /// <summary>
        /// Set only through OperateAsMaster; while it is true, Secret returns the master secret for
        /// every mode.
        /// </summary>
        private bool operateAsMaster;
        private SeamOptions options;

	public SeamClient(){}

	/// <summary>
	/// Passes a null master secret and a fresh default SeamOptions.
	/// </summary>
	public SeamClient initialize(String region, String stage, Uri endpoint, String appId, String appSecret, String userSecret)
	{
		initializeWithOptions(region, stage, endpoint, appId, appSecret, userSecret, null, new SeamOptions());
		return this;
	}

	public SeamClient initialize(String region, String stage, Uri endpoint, String appId, String appSecret, String userSecret, String masterSecret)
	{
		initializeWithOptions(region, stage, endpoint, appId, appSecret, userSecret, masterSecret, new SeamOptions());
		return this;
	}
	/// <summary>
	/// Stores each argument as given, without checks, and returns this so calls can be chained.
	/// </summary>
	public SeamClient initializeWithOptions(String region, String stage, Uri endpoint, String appId, String appSecret, String userSecret, String masterSecret, SeamOptions options)
	{
		this.region = region;
		this.stage = stage;
		this.endpoint = endpoint;
		this.appId = appId;
		this.appSecret = appSecret;
		this.userSecret = userSecret;
		this.masterSecret = masterSecret;
		this.options = options;
		return this;
	}

	public string AppId
	{
		get
	  {
		  return appId;
	  }
	}

	public Uri EndPoint
	{
		get
	  {
		  return endpoint;
	  }
	}

	public string Stage
	{
		get
	  {
		  return stage;
	  }
	}

	public string Region
	{
		get
	  {
		  return region;
	  }
	}

	public SeamOptions SeamOptions
	{
		get
	  {
		  return options;
	  }
	}

	public bool OperateAsMaster
	{
		set
	  {
		  operateAsMaster = value;
	  }
	}

	/// <summary>
	/// For example, USERAPP without a session token gives the app secret and with one gives the
	/// user secret.
	/// </summary>
	public string Secret(int mode, bool hasSessionToken)
	{
		if (operateAsMaster) {
		    // An empty master secret throws NotSupportedException here instead of falling back to
		    // another secret.
		    if (UtilValidate.IsEmpty(masterSecret)) {
			throw new System.NotSupportedException("Master secret key not set");
		    }
		    return masterSecret;
		}
		switch (mode) {
		case APP:
		     return appSecret;
		case USER:
		     return userSecret;
		case USERAPP:
		     if (!hasSessionToken) {
			return appSecret;
		     }
		     return userSecret;
		default:
		    return appSecret;
		}
	}

	/// <summary>
	/// True only when the global debug flag and this client's option flag are both set.
	/// </summary>
	public bool IsDebugLoggabled()
	{
		return options.GetDebug();
	}
    	/// <summary>
	/// Request coroutines sent through this client; the same as the SeamRequest calls of the same
	/// name with this client passed first.
	/// </summary>
	public System.Collections.IEnumerator get(String url, int mode, Action<SeamResponse> callback = null)
	{
		return SeamRequest.get(this, url, mode, callback);
	}

	public System.Collections.IEnumerator get(String url, String sessionToken, int mode, Action<SeamResponse> callback = null)
	{
		return SeamRequest.get(this, url, sessionToken, mode, callback);
	}

	public System.Collections.IEnumerator post(String url, String content, String contentType, int mode, Action<SeamResponse> callback = null)
	{
		return SeamRequest.post(this, url, content, contentType, mode, callback);
	}

	public System.Collections.IEnumerator post(String url, String content, String contentType, String sessionToken, int mode, Action<SeamResponse> callback = null)
	{
		return SeamRequest.post(this, url, content, contentType, sessionToken, mode, callback);
	}

	public System.Collections.IEnumerator put(String url, String content, String contentType, int mode, Action<SeamResponse> callback = null)
	{
		return SeamRequest.put(this, url, content, contentType, mode, callback);
	}

	public System.Collections.IEnumerator delete(String url, int mode, Action<SeamResponse> callback = null)
	{
		return SeamRequest.delete(this, url, mode, callback);
	}
    }
}
