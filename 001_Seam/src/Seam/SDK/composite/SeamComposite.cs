/*
 * Declares composite service operations as void methods whose outcome reaches the caller only
 * through an optional callback typed to a per-operation result. getCommandsBatch,
 * getEndpointByName, getModelByName and postCommandsExecute each come in four overloads, covering
 * every mix of session token and query dictionary. postCommandsBatchExecute always requires a
 * token, and the two batch searches accept only a dictionary. Because the token, the dictionary
 * and the callback can share an argument position, a bare null there is ambiguous;
 * getCommandsBatch(path, null) matches three overloads and does not compile.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.composite;
using Seam.SDK.composite.Model;
using Seam.SDK.composite.Path;
using Seam.SDK.composite.Result;

namespace Seam.SDK.composite
{
    public interface SeamComposite
    {
        // operations
        // postRegisterService
        void postRegisterService(CompositeV1RegisterServiceModel compositeV1RegisterServiceModel, Dictionary<string, string> queryParams, Action<PostRegisterServiceResult> callback = null);

        void postRegisterService(CompositeV1RegisterServiceModel compositeV1RegisterServiceModel, Action<PostRegisterServiceResult> callback = null);

        // postCommandsBatchCreate
        void postCommandsBatchCreate(CompositeV1CommandBatchModel compositeV1CommandBatchModel, Dictionary<string, string> queryParams, Action<PostCommandsBatchCreateResult> callback = null);

        /// <summary>
        /// Create and update both take a CompositeV1CommandBatchModel and no path object, so one
        /// model instance can be passed to either call.
        /// </summary>
        void postCommandsBatchCreate(CompositeV1CommandBatchModel compositeV1CommandBatchModel, Action<PostCommandsBatchCreateResult> callback = null);

        // getCommandsBatch
        void getCommandsBatch(GetCommandsBatchPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<GetCommandsBatchResult> callback = null);

        /// <summary>
        /// A string literal in the second position selects the token overload below instead,
        /// because a string does not convert to Dictionary.
        /// </summary>
        void getCommandsBatch(GetCommandsBatchPathObject pathParams, Dictionary<string, string> queryParams, Action<GetCommandsBatchResult> callback = null);

        /// <summary>
        /// getCommandsBatch(path) with no other argument resolves only here, since every other
        /// overload has a second required parameter.
        /// </summary>
        void getCommandsBatch(GetCommandsBatchPathObject pathParams, Action<GetCommandsBatchResult> callback = null);

        /// <summary>
        /// The token form without a dictionary; a call with a non-null token and a callback lands
        /// here.
        /// </summary>
        void getCommandsBatch(GetCommandsBatchPathObject pathParams, string sessionToken, Action<GetCommandsBatchResult> callback = null);

        // postCommandsBatchUpdate
        void postCommandsBatchUpdate(CompositeV1CommandBatchModel compositeV1CommandBatchModel, Dictionary<string, string> queryParams, Action<PostCommandsBatchUpdateResult> callback = null);

        void postCommandsBatchUpdate(CompositeV1CommandBatchModel compositeV1CommandBatchModel, Action<PostCommandsBatchUpdateResult> callback = null);

        // deleteCommandsBatch
        void deleteCommandsBatch(DeleteCommandsBatchPathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteCommandsBatchResult> callback = null);

        void deleteCommandsBatch(DeleteCommandsBatchPathObject pathParams, Action<DeleteCommandsBatchResult> callback = null);

        // getEndpointByName
        void getEndpointByName(GetEndpointByNamePathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<GetEndpointByNameResult> callback = null);

        /// <summary>
        /// This has the same four-way overload set as getCommandsBatch, so the same rules for null
        /// and string arguments decide which overload a call picks.
        /// </summary>
        void getEndpointByName(GetEndpointByNamePathObject pathParams, Dictionary<string, string> queryParams, Action<GetEndpointByNameResult> callback = null);

        void getEndpointByName(GetEndpointByNamePathObject pathParams, Action<GetEndpointByNameResult> callback = null);

        void getEndpointByName(GetEndpointByNamePathObject pathParams, string sessionToken, Action<GetEndpointByNameResult> callback = null);

        // getModelByName
        void getModelByName(GetModelByNamePathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<GetModelByNameResult> callback = null);

        /// <summary>
        /// This mirrors getEndpointByName overload for overload, differing only in its path object
        /// and result types.
        /// </summary>
        void getModelByName(GetModelByNamePathObject pathParams, Dictionary<string, string> queryParams, Action<GetModelByNameResult> callback = null);

        void getModelByName(GetModelByNamePathObject pathParams, Action<GetModelByNameResult> callback = null);

        void getModelByName(GetModelByNamePathObject pathParams, string sessionToken, Action<GetModelByNameResult> callback = null);

        // searchCommandsBatch
        void searchCommandsBatch(Dictionary<string, string> queryParams, Action<SearchCommandsBatchResult> callback = null);

        // searchRemoteServicesBatch
        void searchRemoteServicesBatch(Dictionary<string, string> queryParams, Action<SearchRemoteServicesBatchResult> callback = null);

        // postCommandsBatchExecute
        void postCommandsBatchExecute(CompositeV1CommandExecuteBatchModel compositeV1CommandExecuteBatchModel, string sessionToken, Dictionary<string, string> queryParams, Action<PostCommandsBatchExecuteResult> callback = null);

        /// <summary>
        /// There is no overload without a session token here, unlike postCommandsExecute below,
        /// which also takes a different model, CompositeV1CommandsModel.
        /// </summary>
        void postCommandsBatchExecute(CompositeV1CommandExecuteBatchModel compositeV1CommandExecuteBatchModel, string sessionToken, Action<PostCommandsBatchExecuteResult> callback = null);

        // postCommandsExecute
        void postCommandsExecute(CompositeV1CommandsModel compositeV1CommandsModel, string sessionToken, Dictionary<string, string> queryParams, Action<PostCommandsExecuteResult> callback = null);

        /// <summary>
        /// This is the token-less form with a dictionary; postCommandsExecute(model, null) is
        /// ambiguous among this overload, the shortest one and the token one.
        /// </summary>
        void postCommandsExecute(CompositeV1CommandsModel compositeV1CommandsModel, Dictionary<string, string> queryParams, Action<PostCommandsExecuteResult> callback = null);

        void postCommandsExecute(CompositeV1CommandsModel compositeV1CommandsModel, Action<PostCommandsExecuteResult> callback = null);

        void postCommandsExecute(CompositeV1CommandsModel compositeV1CommandsModel, string sessionToken, Action<PostCommandsExecuteResult> callback = null);
    }
}
