/*
 * Adds nothing to SeamBaseResult, so callers read only inherited members.
 */
using Seam.SDK.Client;
using Seam.SDK.composite.Model;
using Seam.SDK.Core;
using Seam.SDK.Request;

namespace Seam.SDK.composite.Result
{
	public class PostRegisterServiceResult : SeamBaseResult
	{
	
	}
}
