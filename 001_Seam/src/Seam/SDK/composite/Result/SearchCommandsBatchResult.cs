/*
 * Extends SeamBaseResult with one page of command batch search results, in a property named after
 * its type.
 */
using Seam.SDK.Client;
using Seam.SDK.composite.Model;
using Seam.SDK.Core;
using Seam.SDK.Request;

namespace Seam.SDK.composite.Result
{
	public class SearchCommandsBatchResult : SeamBaseResult
	{
		public CompositeV1CommandBatchSearchModel CompositeV1CommandBatchSearchModel { get; set; }
	}
}
