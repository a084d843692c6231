/*
 * Describes one remote service endpoint: its name, authorizer, path and method, a request model
 * held as a string, and a response model held as a free-form dictionary.
 */
using System.Collections.Generic;
using Seam.SDK.Client;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.composite.Model
{
	/// <summary>
	///  Describes a remote service endpoint
	/// </summary>
	[JsonSerialization()]
	public class CompositeV1RemoteServiceEndpointModel
	{
		public string  name {set;get;}
		public string  authorizer {set;get;}
		public string  path {set;get;}
		public string  method {set;get;}
		public string  requestModel {set;get;}
		public Dictionary<string, object>  responseModel {set;get;}
	}
}
