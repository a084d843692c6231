/*
 * Adds to SeamBaseResult a property for a fetched balance model, which stays null until assigned.
 */
using Seam.SDK.Core;
using Seam.SDK.balance.Path;
using Seam.SDK.balance.Model;

namespace Seam.SDK.balance.Result
{
    public class GetBalanceResult : SeamBaseResult
	{
		public GetBalanceResult():base(){}
		public BalanceV1BalanceResponseModel BalanceV1BalanceResponseModel {
			get;
			set;
		}
	}
}
