/*
 * Legal document state for terms and opt-in: region checks, retrieving and accepting terms, local
 * storage of opt-in and legal marks, per-document queries and status updates. It inherits
 * IFeatureModel, so it also has IsActive and FeatureName.
 */
using System;
using Seam.SDK.legal.Model;
using Seam.SDK.legal.Result;

namespace Frame.Legal
{
    public interface ILegalService: FeatureConfig.IFeatureModel
    {
		event Action DocumentsUpdatedEvent;
        bool IsEU();
        bool IsUSA();

        void RetrieveTermsAcceptance(Action callback, Action<String> errorCallback);
        void OptIn (Action successCallback, Action<String> errorCallback);
        void RemoveLocalOptInAndTerms ();
        void StoreOptInLocally (string fbId, string guestId);

        bool DocumentExists (string documentType);
        string[] GetOptInDocumentIds ();
        LegalDocumentModel GetDocumentInfo (string documentType);

        LegalMarksVO GetLegalMarks();
        void StoreLegalMarks(LegalMarksVO legalMarksVO);

        bool IsNewDocument (string documentType); 

        /// <summary>
        /// Each check has a local form and a general form, and acceptance and rejection are queried
        /// separately.
        /// </summary>
        bool IsDocumentLocallyAccepted (string documentType);
        bool IsDocumentAccepted (string documentType);

        bool IsDocumentLocallyRejected (string documentType);
        bool IsDocumentRejected (string documentType);

        void UpdateLegalDocumentStatus(string documentType, bool acceptDocument);
        LegalInfoVO GetLastAcceptedTermsUser ();

		/// <summary>
		/// Takes the SDK validate-retrieve result directly, with a completion callback and a string
		/// error callback.
		/// </summary>
		void GetLegalDocuments(GetLegalDocumentValidateRetrieveResult SeamResult, System.Action callback, Action<string> errorCallback);
	}
}
