using System.Collections.Generic;
using Seam.SDK.Client;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.composite.Model
{
	/// <summary>
	///  Describes a command batch execution
	/// </summary>
	[JsonSerialization()]
	public class CompositeV1CommandExecuteBatchModel
	{
		/// <summary>
		/// Names the batch to run; parameters supply its values.
		/// </summary>
		public string  name {set;get;}
		public Dictionary<string, object>  parameters {set;get;}
	}
}
