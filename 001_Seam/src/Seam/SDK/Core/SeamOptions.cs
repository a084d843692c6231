/*
 * A fluent settings object: each setter stores its value and returns the same instance for
 * chaining, and each getter returns the stored value unchanged. Fields start from the public
 * defaults.
 */
using Seam.SDK.Core;

namespace Seam.SDK.Core
{
    public class SeamOptions
    {
	public static readonly long[] DEFAULT_RETRYABLE_HTTP_CODES = {408L, 429L, 500L, 502L, 503L, 504L, 509L, 598L, 599L};
	public const int DEFAULT_TIMEOUT = 5000;
	public const int DEFAULT_MAX_RETRIES = 3;
	public const float DEFAULT_RETRY_INTERVAL = 0.5f;
	/// <summary>
	/// Static, so it is shared by all instances; GetDebug needs both it and the per-instance flag
	/// to be true, and the instance flag starts false.
	/// </summary>
	public static bool GlobalDebug = true;

	private bool debug;
	private int timeout = DEFAULT_TIMEOUT;
	private int maxRetries = DEFAULT_MAX_RETRIES;
	private float retryInterval = DEFAULT_RETRY_INTERVAL;
	/// <summary>
	/// Defaults to the shared static array itself, not a copy, so changing its elements affects
	/// every instance still using the default.
	/// </summary>
	private long[] retryableHttpCodes = DEFAULT_RETRYABLE_HTTP_CODES;

	public SeamOptions(){}

	public bool GetDebug()
	{
		return GlobalDebug && debug;
	}

	public int GetTimeout()
	{
		return timeout;
	}

	public int GetMaxRetries()
	{
		return maxRetries;
	}

	public float GetRetryInterval()
	{
		return retryInterval;
	}

	public long[] GetRetryablesHttpCodes()
	{
		return retryableHttpCodes;
	}

	public SeamOptions Debug(bool debug)
	{
		this.debug = debug;
		return this;
	}

	public SeamOptions Timeout(int timeout)
	{
		this.timeout = timeout;
		return this;
	}

	public SeamOptions MaxRetries(int maxRetries)
	{
		this.maxRetries = maxRetries;
		return this;
	}

	public SeamOptions RetryInterval(float retryInterval)
	{
		this.retryInterval = retryInterval;
		return this;
	}

	public SeamOptions RetryableHttpCodes(long[] retryableHttpCodes)
	{
		this.retryableHttpCodes = retryableHttpCodes;
		return this;
	}

    }
}
