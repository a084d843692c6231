/*
 * Wraps the raw response of a request so that typed results can expose its status code, its body
 * and an error parsed from that body.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.Core
{
    public class SeamBaseResult
    {
	private SeamResponse seamResponse;
	public SeamBaseResult(){}

	public SeamResponse SeamResponse
	{
		set
		{
			seamResponse = value;
		}
		get
		{
			return seamResponse;
		}
	}

	public SeamError SeamError
	{
		get
		{
			SeamError seamError = new SeamError();
			try {
				seamError = JsonHelpers.AutoDeserialize<SeamError>(seamResponse.Json);
			} catch (System.Exception) {
				// Any failure to parse, including a missing response, gives code 0 and a fixed
				// message instead of an exception.
				seamError.code = 0;
				seamError.message = "The response is not a valid error JSON";
			}
			return seamError;
		}
	}

	public long ResponseStatusCode
	{
		get
	  {
		  return seamResponse.ResponseCode;
	  }
	}

	public string getResponseJson
	{
		get
	  {
		  return seamResponse.Json;
	  }
	}
    }
}
