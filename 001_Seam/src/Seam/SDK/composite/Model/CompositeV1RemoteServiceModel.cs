/*
 * Describes a registered remote service by name, with its list of endpoints and with created and
 * updated times read through the ISO date converter attribute.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Client;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.composite.Model
{
	/// <summary>
	///  Describes a remote service
	/// </summary>
	[JsonSerialization()]
	public class CompositeV1RemoteServiceModel
	{
		public string  name {set;get;}
		[JsonIsoDateTimeConverter()]
		public DateTime  created {set;get;}
		[JsonIsoDateTimeConverter()]
		public DateTime  updated {set;get;}
		public List<CompositeV1RemoteServiceEndpointModel>  endpoints {set;get;}
	}
}
