/*
 * Extends SeamBaseResult with a ProfileModel, which stays null until assigned.
 */
using Seam.SDK.Core;
using Seam.SDK.users.Model;

namespace Seam.SDK.users.Result
{
public class PostUsersUpdateResult : SeamBaseResult
{
	public PostUsersUpdateResult() { }

	public ProfileModel ProfileModel { get; set; }
}
}
