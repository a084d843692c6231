using System.Collections.Generic;
using Seam.SDK.Client;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.composite.Model
{
	/// <summary>
	///  Describes a commands result
	/// </summary>
	[JsonSerialization()]
	public class CompositeV1CommandsResultModel
	{
		/// <summary>
		/// Holds one result per executed command.
		/// </summary>
		public List<CompositeV1CommandResultModel>  commands {set;get;}
	}
}
