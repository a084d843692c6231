using System.Collections.Generic;
using Seam.SDK.Client;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.composite.Model
{
	/// <summary>
	///  Describes commands
	/// </summary>
	public class CompositeV1CommandsModel : List<CompositeV1CommandModel>
	{
	}
}
