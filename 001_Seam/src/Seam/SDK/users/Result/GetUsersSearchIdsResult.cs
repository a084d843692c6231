/*
 * Extends SeamBaseResult with an IdsModel list, which stays null until assigned.
 */
using Seam.SDK.Core;
using Seam.SDK.users.Model;

namespace Seam.SDK.users.Result
{
public class GetUsersSearchIdsResult : SeamBaseResult
{
	public GetUsersSearchIdsResult() { }

	public IdsModel IdsModel { get; set; }
}
}
