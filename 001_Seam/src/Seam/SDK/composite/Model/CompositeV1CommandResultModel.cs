/*
 * Holds the outcome of one command: its alias, a nullable status code and ok flag, data rows as
 * dictionaries, the service name, a result type and any error message.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Client;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.composite.Model
{
	/// <summary>
	///  Describes a command result
	/// </summary>
	[JsonSerialization()]
	public class CompositeV1CommandResultModel
	{
		public string  alias {set;get;}
		public Nullable<int>  status {set;get;}
		public Nullable<bool>  ok {set;get;}
		public List<Dictionary<string, object>>  data {set;get;}
		public string  service {set;get;}
		public string  resultType {set;get;}
		public string  errorMessage {set;get;}
	}
}
