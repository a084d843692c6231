/*
 * Extends SeamBaseResult with one OptSearchModel page.
 */
using Seam.SDK.Core;

using Seam.SDK.legal.Model;

namespace Seam.SDK.legal.Result
{
	public class SearchOptResult: SeamBaseResult
	{
		public OptSearchModel OptSearchModel { set; get; }
	}
}
