/*
 * Extends SeamBaseResult with a UserBalanceModel, which stays null until it is assigned.
 */
using Seam.SDK.Core;
using Seam.SDK.users.Model;

namespace Seam.SDK.users.Result
{
public class GetUserRetrieveBalanceResult : SeamBaseResult
{
	public GetUserRetrieveBalanceResult() { }

	public UserBalanceModel UserBalanceModel { get; set; }
}
}
