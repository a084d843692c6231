/*
 * Extends SeamBaseResult with one LegalDocumentSearchModel page.
 */
using Seam.SDK.Core;

using Seam.SDK.legal.Model;

namespace Seam.SDK.legal.Result
{
	public class SearchLegalDocumentResult: SeamBaseResult
	{
		public LegalDocumentSearchModel LegalDocumentSearchModel { set; get; }
	}
}
