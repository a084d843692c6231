/*
 * Adds to SeamBaseResult a property for a decoded adjustments list, which stays null until
 * assigned.
 */
using Seam.SDK.Core;
using Seam.SDK.balance.Path;
using Seam.SDK.balance.Model;

namespace Seam.SDK.balance.Result
{
    public class GetAdjustmentsResult : SeamBaseResult
	{
		public GetAdjustmentsResult():base(){}
		public BalanceV1AdjustmentsResponseModel BalanceV1AdjustmentsResponseModel {
			get;
			set;
		}
	}
}
