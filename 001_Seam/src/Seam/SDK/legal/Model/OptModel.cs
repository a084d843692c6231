/*
 * One opt record: id, type, version, status, user id and lastActionDate. The date is a
 * non-nullable DateTime, so it holds default(DateTime) if never set.
 */
using System;
using System.Dynamic;

using UnityEngine;

using Seam.SDK.Utils.Json;

namespace Seam.SDK.legal.Model
{
	[JsonSerialization]
	public class OptModel
	{
		public string _id { get; set; }

		public string type { get; set; }

		public string version { get; set; }

		public string status { get; set; }

		[JsonIsoDateTimeConverter]
		public DateTime lastActionDate { get; set; }

		public string userId { get; set; }
	}
}
