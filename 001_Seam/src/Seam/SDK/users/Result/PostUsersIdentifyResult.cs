/*
 * Extends SeamBaseResult with a ValidatedModel, which stays null until it is assigned.
 */
using Seam.SDK.Core;
using Seam.SDK.users.Model;

namespace Seam.SDK.users.Result
{
public class PostUsersIdentifyResult : SeamBaseResult
{
	public PostUsersIdentifyResult() { }

	public ValidatedModel ValidatedModel { get; set; }
}
}
