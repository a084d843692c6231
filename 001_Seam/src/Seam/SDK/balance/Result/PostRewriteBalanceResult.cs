/*
 * Result type with no typed model; it holds only what SeamBaseResult provides.
 */
using Seam.SDK.Core;
using Seam.SDK.balance.Path;
using Seam.SDK.balance.Model;

namespace Seam.SDK.balance.Result
{
    public class PostRewriteBalanceResult : SeamBaseResult
	{
		public PostRewriteBalanceResult():base(){}
	}
}
