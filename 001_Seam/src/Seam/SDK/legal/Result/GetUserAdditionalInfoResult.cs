/*
 * Extends SeamBaseResult with a RecycleUserModel for the additional info call.
 */
using Seam.SDK.Core;

using Seam.SDK.legal.Model;

namespace Seam.SDK.legal.Result
{
	public class GetUserAdditionalInfoResult: SeamBaseResult
	{
		public RecycleUserModel RecycleUserModel { set; get; }
	}
}
