/*
 * Extends SeamBaseResult with a BulkUpdateModel, which stays null until it is assigned.
 */
using Seam.SDK.Core;
using Seam.SDK.users.Model;

namespace Seam.SDK.users.Result
{
public class PostUsersBulkUpdateResult : SeamBaseResult
{
	public PostUsersBulkUpdateResult() { }

	public BulkUpdateModel BulkUpdateModel { get; set; }
}
}
