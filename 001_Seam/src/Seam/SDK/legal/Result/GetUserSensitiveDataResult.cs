/*
 * Extends SeamBaseResult with an open-keyed UserSensitiveModel dictionary.
 */
using Seam.SDK.Core;

using Seam.SDK.legal.Model;

namespace Seam.SDK.legal.Result
{
	public class GetUserSensitiveDataResult: SeamBaseResult
	{
		public UserSensitiveModel UserSensitiveModel { set; get; }
	}
}
