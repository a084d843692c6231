/*
 * Extends SeamBaseResult with the LegalDocumentModel for the PUT update call.
 */
using Seam.SDK.Core;

using Seam.SDK.legal.Model;

namespace Seam.SDK.legal.Result
{
	public class PutLegalDocumentUpdateResult: SeamBaseResult
	{
		public LegalDocumentModel LegalDocumentModel { set; get; }
	}
}
