/*
 * Adds to SeamBaseResult a property for a decoded adjustments count model, which stays null until
 * assigned.
 */
using Seam.SDK.Core;
using Seam.SDK.balance.Path;
using Seam.SDK.balance.Model;

namespace Seam.SDK.balance.Result
{
    public class GetAdjustmentsCountResult : SeamBaseResult
	{
		public GetAdjustmentsCountResult():base(){}
		public BalanceV1AdjustmentsCountResponseModel BalanceV1AdjustmentsCountResponseModel {
			get;
			set;
		}
	}
}
