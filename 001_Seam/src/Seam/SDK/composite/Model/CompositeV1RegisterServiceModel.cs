using System.Collections.Generic;
using Seam.SDK.Client;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.composite.Model
{
	/// <summary>
	///  Describes a composite service registration
	/// </summary>
	public class CompositeV1RegisterServiceModel : Dictionary<string, object>
	{
	}
}
