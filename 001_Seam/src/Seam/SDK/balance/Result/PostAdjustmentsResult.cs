/*
 * Adds to SeamBaseResult a property for the batch outcome model, listing succeeded and failed
 * adjustments; it stays null until set.
 */
using Seam.SDK.Core;
using Seam.SDK.balance.Path;
using Seam.SDK.balance.Model;

namespace Seam.SDK.balance.Result
{
    public class PostAdjustmentsResult : SeamBaseResult
	{
		public PostAdjustmentsResult():base(){}
		public BalanceV1PostAdjustmentsResponseModel BalanceV1PostAdjustmentsResponseModel {
			get;
			set;
		}
	}
}
