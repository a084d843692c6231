/*
 * Extends SeamBaseResult with the model schema dictionary, in a property named after its type.
 */
using Seam.SDK.Client;
using Seam.SDK.composite.Model;
using Seam.SDK.Core;
using Seam.SDK.Request;

namespace Seam.SDK.composite.Result
{
	public class GetModelByNameResult : SeamBaseResult
	{
		public CompositeV1RemoteServiceModelModel CompositeV1RemoteServiceModelModel { get; set; }
	}
}
