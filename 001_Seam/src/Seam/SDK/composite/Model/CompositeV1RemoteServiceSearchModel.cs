/*
 * Carries one page of remote service search results.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Client;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.composite.Model
{
	/// <summary>
	///  Describes a remote service search result
	/// </summary>
	[JsonSerialization()]
	public class CompositeV1RemoteServiceSearchModel
	{
		/// <summary>
		/// The paging numbers are nullable doubles, so each can stay null when unset.
		/// </summary>
		public Nullable<double>  skip {set;get;}
		public Nullable<double>  limit {set;get;}
		public Nullable<double>  count {set;get;}
		public Nullable<double>  total {set;get;}
		/// <summary>
		/// Holds the remote services found for this page.
		/// </summary>
		public List<CompositeV1RemoteServiceModel>  data {set;get;}
	}
}
