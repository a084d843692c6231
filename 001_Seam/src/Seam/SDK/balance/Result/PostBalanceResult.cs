/*
 * Adds to SeamBaseResult a property for a posted balance model, which stays null until assigned.
 */
using Seam.SDK.Core;
using Seam.SDK.balance.Path;
using Seam.SDK.balance.Model;

namespace Seam.SDK.balance.Result
{
    public class PostBalanceResult : SeamBaseResult
	{
		public PostBalanceResult():base(){}
		public BalanceV1BalanceResponseModel BalanceV1BalanceResponseModel {
			get;
			set;
		}
	}
}
