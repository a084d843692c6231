/*
 * Declares the legal-document and opt operations a client can call: creating, updating, fetching,
 * searching, validating and deleting documents, recording and searching opts, migrating opts, and
 * acting on a user's stored data. Each method returns void and passes its outcome to an optional
 * callback typed to that operation's result, defaulting to null. Most operations have two
 * overloads, one with a dictionary of string query parameters and one without. Single records are
 * picked out by path objects, while create, update and validate send a whole model. No method here
 * takes a session token.
 */
using System;
using System.Collections.Generic;

using Zenject;
using UnityEngine;
using UnityEngine.Events;
using Between.Seam.SDK.Information;
using Between.Seam.SDK.RestClient.InformationPath;
using Seam.SDK.RestClient.InformationPath;
using Seam.SDK.legal.Model;
using Seam.SDK.legal.Path;
using Seam.SDK.legal.Result;

namespace Seam.SDK.legal {
  public interface SeamLegal {

    void postLegalDocumentCreate(LegalDocumentModel legalDocumentModel,  Dictionary<string,string> queryParams ,System.Action<PostLegalDocumentCreateResult> callback = null);

    void postLegalDocumentCreate(LegalDocumentModel legalDocumentModel, System.Action<PostLegalDocumentCreateResult> callback = null);


    /// <summary>
    /// postLegalDocumentUpdate and putLegalDocumentUpdate take the same LegalDocumentModel; in this
    /// interface they differ only in their names and in the result type given to the callback.
    /// </summary>
    void postLegalDocumentUpdate(LegalDocumentModel legalDocumentModel,  Dictionary<string,string> queryParams ,System.Action<PostLegalDocumentUpdateResult> callback = null);

    void postLegalDocumentUpdate(LegalDocumentModel legalDocumentModel, System.Action<PostLegalDocumentUpdateResult> callback = null);


    void putLegalDocumentUpdate(LegalDocumentModel legalDocumentModel,  Dictionary<string,string> queryParams ,System.Action<PutLegalDocumentUpdateResult> callback = null);

    void putLegalDocumentUpdate(LegalDocumentModel legalDocumentModel, System.Action<PutLegalDocumentUpdateResult> callback = null);


    void getLegalDocumentRetrieve(GetLegalDocumentRetrievePathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<GetLegalDocumentRetrieveResult> callback = null);

    void getLegalDocumentRetrieve(GetLegalDocumentRetrievePathObject pathParams, System.Action<GetLegalDocumentRetrieveResult> callback = null);

    /// <summary>
    /// searchLegalDocument exists only in the dictionary form, so its filters come only through the
    /// query parameters.
    /// </summary>
    void searchLegalDocument( Dictionary<string,string> queryParams ,System.Action<SearchLegalDocumentResult> callback = null);

    void deleteLegalDocument(DeleteLegalDocumentPathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<DeleteLegalDocumentResult> callback = null);

    void deleteLegalDocument(DeleteLegalDocumentPathObject pathParams, System.Action<DeleteLegalDocumentResult> callback = null);

    /// <summary>
    /// This retrieval takes no path object and has no overload without the dictionary, so the query
    /// parameters are its only input besides the callback.
    /// </summary>
    void getLegalDocumentValidateRetrieve( Dictionary<string,string> queryParams ,System.Action<GetLegalDocumentValidateRetrieveResult> callback = null);

    /// <summary>
    /// Validation sends a full LegalDocumentModel, the same type used to create and update a
    /// document.
    /// </summary>
    void validateLegalDocument(LegalDocumentModel legalDocumentModel,  Dictionary<string,string> queryParams ,System.Action<ValidateLegalDocumentResult> callback = null);

    void validateLegalDocument(LegalDocumentModel legalDocumentModel, System.Action<ValidateLegalDocumentResult> callback = null);

    /// <summary>
    /// postOpt sends an OptListModel, while searchOpt below is reachable only through the query
    /// dictionary.
    /// </summary>
    void postOpt(OptListModel optListModel,  Dictionary<string,string> queryParams ,System.Action<PostOptResult> callback = null);

    void postOpt(OptListModel optListModel, System.Action<PostOptResult> callback = null);

    void searchOpt( Dictionary<string,string> queryParams ,System.Action<SearchOptResult> callback = null);

    /// <summary>
    /// Migration takes its own MultiplayersMigrationOptModel rather than an OptListModel.
    /// </summary>
    void migrateMultiplayersOpt(MultiplayersMigrationOptModel multiplayersMigrationOptModel,  Dictionary<string,string> queryParams ,System.Action<MigrateMultiplayersOptResult> callback = null);

    void migrateMultiplayersOpt(MultiplayersMigrationOptModel multiplayersMigrationOptModel, System.Action<MigrateMultiplayersOptResult> callback = null);

    void deleteOpt(DeleteOptPathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<DeleteOptResult> callback = null);

    void deleteOpt(DeleteOptPathObject pathParams, System.Action<DeleteOptResult> callback = null);

    /// <summary>
    /// This and the three operations after it act on one user's data, each keyed by its own path
    /// object type and each offered with and without the query dictionary.
    /// </summary>
    void getUserAdditionalInfo(GetUserAdditionalInfoPathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<GetUserAdditionalInfoResult> callback = null);

    void getUserAdditionalInfo(GetUserAdditionalInfoPathObject pathParams, System.Action<GetUserAdditionalInfoResult> callback = null);

    /// <summary>
    /// anonymizeUserData and restoreUserData below take separate path object types, so each call
    /// builds the one matching its operation.
    /// </summary>
    void anonymizeUserData(AnonymizeUserDataPathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<AnonymizeUserDataResult> callback = null);

    void anonymizeUserData(AnonymizeUserDataPathObject pathParams, System.Action<AnonymizeUserDataResult> callback = null);

    void restoreUserData(RestoreUserDataPathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<RestoreUserDataResult> callback = null);

    void restoreUserData(RestoreUserDataPathObject pathParams, System.Action<RestoreUserDataResult> callback = null);

    void getUserSensitiveData(GetUserSensitiveDataPathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<GetUserSensitiveDataResult> callback = null);

    void getUserSensitiveData(GetUserSensitiveDataPathObject pathParams, System.Action<GetUserSensitiveDataResult> callback = null);

  }
}
