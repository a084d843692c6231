/*
 * Extends SeamBaseResult with the OptListModel for the opt migration call.
 */
using Seam.SDK.Core;

using Seam.SDK.legal.Model;

namespace Seam.SDK.legal.Result
{
	public class MigrateMultiplayersOptResult: SeamBaseResult
	{
		public OptListModel OptListModel { set; get; }
	}
}
