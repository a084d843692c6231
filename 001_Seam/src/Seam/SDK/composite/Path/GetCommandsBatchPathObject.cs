/*
 * Holds the single id string that names the batch to fetch.
 */
using Seam.SDK.Client;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.composite.Path
{
	[JsonSerialization()]
	public class GetCommandsBatchPathObject
	{
		public string  id {set;get;}
	}
}
