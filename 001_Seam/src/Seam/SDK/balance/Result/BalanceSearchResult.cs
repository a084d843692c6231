/*
 * Adds to SeamBaseResult a property for a decoded search page, which stays null until assigned.
 */
using Seam.SDK.Core;
using Seam.SDK.balance.Path;
using Seam.SDK.balance.Model;

namespace Seam.SDK.balance.Result
{
    public class BalanceSearchResult : SeamBaseResult
	{
		public BalanceSearchResult():base(){}
		public BalanceV1BalanceSearchResponseModel BalanceV1BalanceSearchResponseModel {
			get;
			set;
		}
	}
}
