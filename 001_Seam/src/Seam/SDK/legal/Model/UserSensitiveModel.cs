/*
 * A Dictionary<string, object> with no members of its own, so its key set is open.
 */
using System.Collections.Generic;

using Seam.SDK.Utils.Json;

namespace Seam.SDK.legal.Model
{
	public class UserSensitiveModel: Dictionary<string, object>
	{
	}
}
