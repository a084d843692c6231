/*
 * Extends SeamBaseResult with a UserModel, which stays null until assigned.
 */
using Seam.SDK.Core;
using Seam.SDK.users.Model;

namespace Seam.SDK.users.Result
{
public class PostUsersCreateResult : SeamBaseResult
{
	public PostUsersCreateResult() { }

	public UserModel UserModel { get; set; }
}
}
