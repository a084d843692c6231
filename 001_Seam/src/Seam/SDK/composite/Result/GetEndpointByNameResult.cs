/*
 * Extends SeamBaseResult with the matched remote service endpoint, in a property named after its
 * type.
 */
using Seam.SDK.Client;
using Seam.SDK.composite.Model;
using Seam.SDK.Core;
using Seam.SDK.Request;

namespace Seam.SDK.composite.Result
{
	public class GetEndpointByNameResult : SeamBaseResult
	{
		public CompositeV1RemoteServiceEndpointModel CompositeV1RemoteServiceEndpointModel { get; set; }
	}
}
