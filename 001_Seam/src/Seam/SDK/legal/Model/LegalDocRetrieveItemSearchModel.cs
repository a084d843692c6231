/*
 * One retrieve-search entry: a LegalDocumentModel paired with a status string.
 */
using System.Dynamic;

using UnityEngine;

using Seam.SDK.Utils.Json;

namespace Seam.SDK.legal.Model
{
	[JsonSerialization]
	public class LegalDocRetrieveItemSearchModel
	{
		public LegalDocumentModel legalDocument { get; set; }

		public string status { get; set; }
	}
}
