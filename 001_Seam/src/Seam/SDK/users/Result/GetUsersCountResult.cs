/*
 * Extends SeamBaseResult with a CountModel, which stays null until assigned.
 */
using Seam.SDK.Core;
using Seam.SDK.users.Model;

namespace Seam.SDK.users.Result
{
public class GetUsersCountResult : SeamBaseResult
{
	public GetUsersCountResult() { }

	public CountModel CountModel { get; set; }
}
}
