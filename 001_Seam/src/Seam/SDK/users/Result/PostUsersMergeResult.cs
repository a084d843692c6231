/*
 * Adds only a parameterless constructor to SeamBaseResult and carries no payload.
 */
using Seam.SDK.Core;
using Seam.SDK.users.Model;

namespace Seam.SDK.users.Result
{
public class PostUsersMergeResult : SeamBaseResult
{
	public PostUsersMergeResult() { }
}
}
