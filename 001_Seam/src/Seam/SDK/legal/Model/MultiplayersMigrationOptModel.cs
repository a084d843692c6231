/*
 * Names one destination user id, with two lists of original user ids and original silent ids.
 */
using System.Collections.Generic;
using System.Dynamic;

using UnityEngine;

using Seam.SDK.Utils.Json;

namespace Seam.SDK.legal.Model
{
	[JsonSerialization]
	public class MultiplayersMigrationOptModel
	{
		public string destUserId { get; set; }

		public List<string> origUserIds { get; set; }

		public List<string> origSilentIds { get; set; }
	}
}
