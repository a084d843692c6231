/*
 * Adds to SeamBaseResult a property for the balance model after a reserve ends, null until
 * assigned.
 */
using Seam.SDK.Core;
using Seam.SDK.balance.Path;
using Seam.SDK.balance.Model;

namespace Seam.SDK.balance.Result
{
    public class PostEndReserveBalanceResult : SeamBaseResult
	{
		public PostEndReserveBalanceResult():base(){}
		public BalanceV1BalanceResponseModel BalanceV1BalanceResponseModel {
			get;
			set;
		}
	}
}
