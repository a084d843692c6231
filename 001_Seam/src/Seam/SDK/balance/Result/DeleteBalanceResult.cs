/*
 * Adds to SeamBaseResult a property for the balance model of a delete call, null until assigned.
 */
using Seam.SDK.Core;
using Seam.SDK.balance.Path;
using Seam.SDK.balance.Model;

namespace Seam.SDK.balance.Result
{
    public class DeleteBalanceResult : SeamBaseResult
	{
		public DeleteBalanceResult():base(){}
		public BalanceV1BalanceResponseModel BalanceV1BalanceResponseModel {
			get;
			set;
		}
	}
}
