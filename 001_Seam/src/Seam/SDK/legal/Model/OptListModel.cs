/*
 * A List<OptModel> with no members of its own, used as a result payload.
 */
using System.Collections.Generic;

using UnityEngine;

using Seam.SDK.Utils.Json;

namespace Seam.SDK.legal.Model
{
	public class OptListModel: List<OptModel>
	{
	}
}
