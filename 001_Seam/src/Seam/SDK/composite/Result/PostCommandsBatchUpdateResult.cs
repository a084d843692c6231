/*
 * Extends SeamBaseResult with the updated command batch, in a property named after its type.
 */
using Seam.SDK.Client;
using Seam.SDK.composite.Model;
using Seam.SDK.Core;
using Seam.SDK.Request;

namespace Seam.SDK.composite.Result
{
	public class PostCommandsBatchUpdateResult : SeamBaseResult
	{
		public CompositeV1CommandBatchModel CompositeV1CommandBatchModel { get; set; }
	}
}
