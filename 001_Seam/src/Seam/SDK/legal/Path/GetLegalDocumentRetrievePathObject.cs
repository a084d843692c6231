/*
 * Holds the single id path parameter for retrieving a legal document.
 */
using System.Dynamic;

using Seam.SDK.Utils.Json;

namespace Seam.SDK.legal.Path
{
	[JsonSerialization]
	public class GetLegalDocumentRetrievePathObject
	{
		public string id { get; set; }
	}
}
