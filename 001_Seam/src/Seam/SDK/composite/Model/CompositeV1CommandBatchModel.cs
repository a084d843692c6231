/*
 * Holds one stored command batch as mapped by the JSON serializer: its id, name, free-form
 * parameters, the commands it runs, and created and updated times read through the ISO date
 * converter.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Client;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.composite.Model
{
	/// <summary>
	///  Describes a command batch
	/// </summary>
	[JsonSerialization()]
	public class CompositeV1CommandBatchModel
	{
		public string  _id {set;get;}
		public string  name {set;get;}
		public Dictionary<string, object>  parameters {set;get;}
		public CompositeV1CommandsModel  commands {set;get;}
		[JsonIsoDateTimeConverter()]
		public DateTime  created {set;get;}
		[JsonIsoDateTimeConverter()]
		public DateTime  updated {set;get;}
	}
}
