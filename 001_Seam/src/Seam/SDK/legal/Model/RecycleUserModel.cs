/*
 * User record with an updated string, a non-nullable purgeDate and an open-ended string-to-object
 * data dictionary.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;

using UnityEngine;

using Seam.SDK.Utils.Json;

namespace Seam.SDK.legal.Model
{
	[JsonSerialization]
	public class RecycleUserModel
	{
		public string updated { get; set; }

		[JsonIsoDateTimeConverter]
		public DateTime purgeDate { get; set; }

		public Dictionary<string, object> data { get; set; }
	}
}
