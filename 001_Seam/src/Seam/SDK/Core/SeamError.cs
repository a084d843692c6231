/*
 * Error payload with an integer code and a message; ToString serializes it to JSON, and
 * SeamBaseResult parses it from response bodies.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.Core
{
    [JsonSerialization]
    public class SeamError
    {
        public SeamError() {}
        public SeamError(int code, string message)
        {
		this.code = code;
		this.message = message;
        }

	public int code { set; get; }
	public string message { set; get; }

	public override string ToString() {
	    return JsonHelpers.Serialize(this);
	}
    }
}
