/*
 * Extends SeamBaseResult with one page of remote service search results, in a property named after
 * its type.
 */
using Seam.SDK.Client;
using Seam.SDK.composite.Model;
using Seam.SDK.Core;
using Seam.SDK.Request;

namespace Seam.SDK.composite.Result
{
	public class SearchRemoteServicesBatchResult : SeamBaseResult
	{
		public CompositeV1RemoteServiceSearchModel CompositeV1RemoteServiceSearchModel { get; set; }
	}
}
