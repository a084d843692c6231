/*
 * Result for deleting a legal document. It carries only the SeamBaseResult members.
 */
using Seam.SDK.Core;

namespace Seam.SDK.legal.Result
{
	public class DeleteLegalDocumentResult: SeamBaseResult
	{
	}
}
