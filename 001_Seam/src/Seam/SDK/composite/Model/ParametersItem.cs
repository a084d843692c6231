/*
 * Pairs one string key with one string value for a command.
 */
using Seam.SDK.Client;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.composite.Model
{
	[JsonSerialization()]
	public class ParametersItem
	{
		public string  key {set;get;}
		public string  value {set;get;}
	}
}
