using System.Collections.Generic;
using Seam.SDK.Client;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.composite.Model
{
	/// <summary>
	///  Describes a remote service model schema
	/// </summary>
	public class CompositeV1RemoteServiceModelModel : Dictionary<string, object>
	{
	}
}
