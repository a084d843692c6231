/*
 * Adds to SeamBaseResult a property for a reserved balance model, which stays null until assigned.
 */
using Seam.SDK.Core;
using Seam.SDK.balance.Path;
using Seam.SDK.balance.Model;

namespace Seam.SDK.balance.Result
{
    public class PostReserveBalanceResult : SeamBaseResult
	{
		public PostReserveBalanceResult():base(){}
		public BalanceV1BalanceResponseModel BalanceV1BalanceResponseModel {
			get;
			set;
		}
	}
}
