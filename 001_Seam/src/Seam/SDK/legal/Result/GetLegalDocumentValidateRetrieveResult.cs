/*
 * Extends SeamBaseResult with a LegalDocRetrieveSearchModel holding document-plus-status entries.
 */
using Seam.SDK.Core;

using Seam.SDK.legal.Model;

namespace Seam.SDK.legal.Result
{
	public class GetLegalDocumentValidateRetrieveResult: SeamBaseResult
	{
		public LegalDocRetrieveSearchModel LegalDocRetrieveSearchModel { set; get; }
	}
}
