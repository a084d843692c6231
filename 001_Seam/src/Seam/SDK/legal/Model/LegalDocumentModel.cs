/*
 * Serializable legal document with an id, type, version, data text, a list of named URLs and a
 * locked flag. The flag is Nullable<bool>, so it can stay null instead of false.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;

using UnityEngine;

using Seam.SDK.Utils.Json;

namespace Seam.SDK.legal.Model
{
	[JsonSerialization]
	public class LegalDocumentModel
	{
		public string _id { get; set; }

		public string type { get; set; }

		public string version { get; set; }

		public string data { get; set; }

		public Nullable<bool> locked { get; set; }

		public List<UrlModel> urls { get; set; }
	}
}
