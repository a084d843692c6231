/*
 * Extends SeamBaseResult with a UsersV1ValidateEmailResponseModel, which stays null until it is
 * assigned to the result.
 */
using Seam.SDK.Core;
using Seam.SDK.users.Model;

namespace Seam.SDK.users.Result
{
public class PostValidateEmailResult : SeamBaseResult
{
	public PostValidateEmailResult() { }

	public UsersV1ValidateEmailResponseModel UsersV1ValidateEmailResponseModel { get; set; }
}
}
