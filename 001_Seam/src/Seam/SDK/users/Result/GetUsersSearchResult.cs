/*
 * Extends SeamBaseResult with a UsersModel list, which stays null until assigned.
 */
using Seam.SDK.Core;
using Seam.SDK.users.Model;

namespace Seam.SDK.users.Result
{
public class GetUsersSearchResult : SeamBaseResult
{
	public GetUsersSearchResult() { }

	public UsersModel UsersModel { get; set; }
}
}
