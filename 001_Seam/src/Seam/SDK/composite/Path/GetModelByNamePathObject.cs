/*
 * Holds the model name and service name that together pick one model.
 */
using Seam.SDK.Client;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.composite.Path
{
	[JsonSerialization()]
	public class GetModelByNamePathObject
	{
		public string  name {set;get;}
		public string  service {set;get;}
	}
}
