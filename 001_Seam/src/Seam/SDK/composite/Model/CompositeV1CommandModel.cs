/*
 * Describes one command sent to the composite service as a set of optional fields. These cover the
 * target service, condition and method, the body models, key-value parameters, a replacement
 * model, an alias, a session token, and whether to skip the response.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Client;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.composite.Model
{
	/// <summary>
	///  Describes a command
	/// </summary>
	[JsonSerialization()]
	public class CompositeV1CommandModel
	{
		public string  service {set;get;}
		public string  condition {set;get;}
		public string  method {set;get;}
		public List<Dictionary<string, object>>  model {set;get;}
		public List<ParametersItem>  parameters {set;get;}
		public Dictionary<string, object>  replaceModel {set;get;}
		public string  alias {set;get;}
		public string  sessionToken {set;get;}
		public Nullable<bool>  skipResponse {set;get;}
	}
}
