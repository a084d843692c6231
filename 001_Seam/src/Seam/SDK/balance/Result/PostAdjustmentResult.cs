/*
 * Adds to SeamBaseResult a property for a single decoded adjustment, which stays null until
 * assigned.
 */
using Seam.SDK.Core;
using Seam.SDK.balance.Path;
using Seam.SDK.balance.Model;

namespace Seam.SDK.balance.Result
{
    public class PostAdjustmentResult : SeamBaseResult
	{
		public PostAdjustmentResult():base(){}
		public BalanceV1AdjustmentResponseModel BalanceV1AdjustmentResponseModel {
			get;
			set;
		}
	}
}
