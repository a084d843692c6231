/*
 * Extends SeamBaseResult with a ProfileModel, which stays null until assigned.
 */
using Seam.SDK.Core;
using Seam.SDK.users.Model;

namespace Seam.SDK.users.Result
{
public class PostUsersLinkResult : SeamBaseResult
{
	public PostUsersLinkResult() { }

	public ProfileModel ProfileModel { get; set; }
}
}
