/*
 * Holds the single id string that names the batch to delete.
 */
using Seam.SDK.Client;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.composite.Path
{
	[JsonSerialization()]
	public class DeleteCommandsBatchPathObject
	{
		public string  id {set;get;}
	}
}
