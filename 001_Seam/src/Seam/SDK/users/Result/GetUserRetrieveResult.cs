/*
 * Extends SeamBaseResult with a ProfileModel, which stays null until assigned.
 */
using Seam.SDK.Core;
using Seam.SDK.users.Model;

namespace Seam.SDK.users.Result
{
public class GetUserRetrieveResult : SeamBaseResult
{
	public GetUserRetrieveResult() { }

	public ProfileModel ProfileModel { get; set; }
}
}
