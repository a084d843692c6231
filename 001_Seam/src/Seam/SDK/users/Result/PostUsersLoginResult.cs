/*
 * Extends SeamBaseResult with an AuthenticatedModel, which stays null until it is assigned.
 */
using Seam.SDK.Core;
using Seam.SDK.users.Model;

namespace Seam.SDK.users.Result
{
public class PostUsersLoginResult : SeamBaseResult
{
	public PostUsersLoginResult() { }

	public AuthenticatedModel AuthenticatedModel { get; set; }
}
}
