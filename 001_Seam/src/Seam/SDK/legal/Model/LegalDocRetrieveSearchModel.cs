/*
 * Envelope for a document retrieve search: a count and a list of document-plus-status entries. The
 * count is nullable, so it can hold null.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;

using UnityEngine;

using Seam.SDK.Utils.Json;

namespace Seam.SDK.legal.Model
{
	[JsonSerialization]
	public class LegalDocRetrieveSearchModel
	{
		public Nullable<double> count { get; set; }

		public List<LegalDocRetrieveItemSearchModel> data { get; set; }
	}
}
