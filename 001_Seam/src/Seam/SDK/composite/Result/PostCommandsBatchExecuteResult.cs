/*
 * Extends SeamBaseResult with the per-command results of a batch run, in a property named after
 * its type.
 */
using Seam.SDK.Client;
using Seam.SDK.composite.Model;
using Seam.SDK.Core;
using Seam.SDK.Request;

namespace Seam.SDK.composite.Result
{
	public class PostCommandsBatchExecuteResult : SeamBaseResult
	{
		public CompositeV1CommandsResultModel CompositeV1CommandsResultModel { get; set; }
	}
}
