/*
 * A name paired with a URL string, as listed in LegalDocumentModel.urls.
 */
using System.Dynamic;

using UnityEngine;

using Seam.SDK.Utils.Json;

namespace Seam.SDK.legal.Model
{
	[JsonSerialization]
	public class UrlModel
	{
		public string name { get; set; }

		public string url { get; set; }
	}
}
