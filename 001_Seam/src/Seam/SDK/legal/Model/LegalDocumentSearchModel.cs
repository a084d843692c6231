/*
 * One page of a legal document search. Skip, limit, count and total are plain doubles that default
 * to 0 when unset, alongside the document list.
 */
using System.Collections.Generic;
using System.Dynamic;

using UnityEngine;

using Seam.SDK.Utils.Json;

namespace Seam.SDK.legal.Model
{
	[JsonSerialization]
	public class LegalDocumentSearchModel
	{
		public double skip { get; set; }

		public double limit { get; set; }

		public double count { get; set; }

		public double total { get; set; }

		public List<LegalDocumentModel> data { get; set; }
	}
}
