/*
 * Sends GDPR terms requests as JSON POST bodies over a wrapped SeamClient. Each full method
 * escapes its query parameters into a query string, serializes its request model, and starts the
 * request with SeamMonobehavior.RunCoroutine, so it returns before any reply arrives. The reply
 * lambda wraps the SeamResponse in a typed result and hands it to the optional callback, which
 * runs on success and failure alike. Only validateAndRetrieveHandler and optInHandler read the
 * body, and only on an Ok status; each short overload just supplies an empty query dictionary.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.gdpr.Model;
using Seam.SDK.gdpr.Result;
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;
using UnityEngine;
using log4net;
using SeamClient = Seam.SDK.Core.SeamClient;

namespace Seam.SDK.gdpr
{
    public class SeamGdprClient : SeamGdpr {
        /// <summary>
        /// Passed to every request below; OperateAsMaster writes straight to it, so any other
        /// holder of the same instance sees the change too.
        /// </summary>
        private SeamClient seamClient;
        /// <summary>
        /// A null client is only noticed later, as a NullReferenceException on the first request or
        /// when OperateAsMaster is set.
        /// </summary>
        public SeamGdprClient(SeamClient seamClient) {
            this.seamClient = seamClient;
        }
        /// <summary>
        /// Write-only: the value is stored on the wrapped SeamClient, which every later request
        /// from this wrapper passes to SeamRequest.post.
        /// </summary>
        public bool OperateAsMaster {
            set {
                seamClient.OperateAsMaster = value;
            }
        }
        /// <summary>
        /// Builder().Build() yields a client on the builder's built-in settings.
        /// </summary>
        public static SeamGdprClientBuilder Builder() {
            return new SeamGdprClientBuilder();
        }

        #region createGDPREntityHandler
        /**
         * 
         * 
         * @param gDPREntityRequestModel The content of the term. (required)
         */
        public virtual void createGDPREntityHandler(GDPREntityRequestModel gDPREntityRequestModel, Dictionary<string, string> queryParams, Action<CreateGDPREntityHandlerResult> callback = null) {
            // Fixed resource path; the query string, if any, is appended right after it.
            var path = "/gdpr/v1/entity";
            var queryString = "";
            var listQueryParams = new List<string>();
            // queryParams must not be null or the foreach throws; the short overload passes an
            // empty dictionary instead.
            foreach (KeyValuePair<string, string> queryParam in queryParams)
            {
                // Key and value are each escaped with Uri.EscapeDataString, so a key note with
                // value a&b c becomes note=a%26b%20c; a null value throws ArgumentNullException.
                listQueryParams.Add(string.Format("{0}={1}", Uri.EscapeDataString(queryParam.Key), Uri.EscapeDataString(queryParam.Value)));
            }
            // With no parameters the path is sent bare, with no trailing question mark.
            if (listQueryParams.Count > 0)
            {
                // Pairs follow the dictionary's enumeration order; two entries give ?a=1&b=2.
                queryString = "?" + string.Join("&", listQueryParams.ToArray());
            }

            // The request runs as a coroutine, so this method returns at once and the result
            // reaches the caller only through the callback.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(gDPREntityRequestModel).ToString(), "application/json", 1, (SeamResponse seamResponse) =>
            {
                // A fresh result per reply; it carries only the raw SeamResponse, with no body
                // parsed.
                CreateGDPREntityHandlerResult result = new CreateGDPREntityHandlerResult();
                result.SeamResponse = seamResponse;

                var code = seamResponse.ResponseCode;
                // Called for every status code, so the callback must check result.SeamResponse
                // itself to tell success from failure.
                if (callback != null)
                {
                    callback(result);
                }
            }));
        }
        /// <summary>
        /// Sends no query parameters by passing an empty dictionary to the full overload.
        /// </summary>
        public virtual void createGDPREntityHandler(GDPREntityRequestModel gDPREntityRequestModel, Action<CreateGDPREntityHandlerResult> callback = null) {
            createGDPREntityHandler(gDPREntityRequestModel, new Dictionary<string, string>(), callback);
        }
        #endregion createGDPREntityHandler
        #region validateAndRetrieveHandler
        /**
         * 
         * 
         * @param validateAndRetrieveRequestModel Details of a given user id to check whether they have a current T&amp;Cs entity created or not. (required)
         * @return ValidateAndRetrieveResponseModel
         */
        public virtual void validateAndRetrieveHandler(ValidateAndRetrieveRequestModel validateAndRetrieveRequestModel, Dictionary<string, string> queryParams, Action<ValidateAndRetrieveHandlerResult> callback = null) {
            // Same query-string construction as createGDPREntityHandler; only the path and request
            // model differ.
            var path = "/gdpr/v1/validateandretrieve";
            var queryString = "";
            var listQueryParams = new List<string>();
            foreach (KeyValuePair<string, string> queryParam in queryParams)
            {
                listQueryParams.Add(string.Format("{0}={1}", Uri.EscapeDataString(queryParam.Key), Uri.EscapeDataString(queryParam.Value)));
            }
            if (listQueryParams.Count > 0)
            {
                queryString = "?" + string.Join("&", listQueryParams.ToArray());
            }
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(validateAndRetrieveRequestModel).ToString(), "application/json", 1, (SeamResponse seamResponse) =>
            {
                ValidateAndRetrieveHandlerResult result = new ValidateAndRetrieveHandlerResult();
                result.SeamResponse = seamResponse;

                var code = seamResponse.ResponseCode;
                // Only the exact SeamHttpStatusCodes.Ok value parses the body; every other code
                // takes the default branch.
                switch (code)
                {
                    case SeamHttpStatusCodes.Ok:
                        // Parsed from seamResponse.Json; callers read requiresOptIn, version,
                        // terms and url from this model.
                        result.ValidateAndRetrieveResponseModel = JsonHelpers.AutoDeserialize<ValidateAndRetrieveResponseModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    default:
                        // Failures are logged through Unity's Debug.LogError with the code and raw
                        // JSON, then still reported to the callback.
                        Debug.LogError("validateAndRetrieveHandler response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            // Here ValidateAndRetrieveResponseModel stays null, so callers must
                            // test it or the response code before use.
                            callback(result);
                        }
                        break;
                }
            }));
        }
        /// <summary>
        /// Forwards with an empty query dictionary.
        /// </summary>
        public virtual void validateAndRetrieveHandler(ValidateAndRetrieveRequestModel validateAndRetrieveRequestModel, Action<ValidateAndRetrieveHandlerResult> callback = null) {
            validateAndRetrieveHandler(validateAndRetrieveRequestModel, new Dictionary<string, string>(), callback);
        }
        #endregion validateAndRetrieveHandler
        #region optInHandler
        /**
         * 
         * Handles the request to confirm that the data user has acknowledged and agreed to the T&amp;Cs. A benefit of doing this is that the data-users should not have to agree to the terms again for the next X amount of days.
         * @param optInRequestModel Details of a given user id to log that they have agreed to the terms currently active (required)
         * @return OptInResponseModel
         */
        public virtual void optInHandler(OptInRequestModel optInRequestModel, Dictionary<string, string> queryParams, Action<OptInHandlerResult> callback = null) {
            // Posts the opt-in record; on Ok the reply body holds the version and date.
            var path = "/gdpr/v1/optin";
            var queryString = "";
            var listQueryParams = new List<string>();
            foreach (KeyValuePair<string, string> queryParam in queryParams)
            {
                listQueryParams.Add(string.Format("{0}={1}", Uri.EscapeDataString(queryParam.Key), Uri.EscapeDataString(queryParam.Value)));
            }
            if (listQueryParams.Count > 0)
            {
                queryString = "?" + string.Join("&", listQueryParams.ToArray());
            }
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(optInRequestModel).ToString(), "application/json", 1, (SeamResponse seamResponse) =>
            {
                OptInHandlerResult result = new OptInHandlerResult();
                result.SeamResponse = seamResponse;

                var code = seamResponse.ResponseCode;
                // Same split as validateAndRetrieveHandler: Ok fills OptInResponseModel, anything
                // else logs and leaves it null.
                switch (code)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.OptInResponseModel = JsonHelpers.AutoDeserialize<OptInResponseModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    default:
                        Debug.LogError("optInHandler response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }
            }));
        }
        /// <summary>
        /// Forwards with an empty query dictionary.
        /// </summary>
        public virtual void optInHandler(OptInRequestModel optInRequestModel, Action<OptInHandlerResult> callback = null) {
            optInHandler(optInRequestModel, new Dictionary<string, string>(), callback);
        }
        #endregion optInHandler
        #region optOutHandler
        /**
         * 
         * Handles the request to opt out a user. If successful, no further data processing operations may occur on the user&#39;s behalf.
         * @param optOutRequestModel Details of a given user id to log that they have agreed to the terms currently active (required)
         */
        public virtual void optOutHandler(OptOutRequestModel optOutRequestModel, Dictionary<string, string> queryParams, Action<OptOutHandlerResult> callback = null) {
            // Posts the opt-out record; like createGDPREntityHandler, it never inspects the reply
            // body.
            var path = "/gdpr/v1/optout";
            var queryString = "";
            var listQueryParams = new List<string>();
            foreach (KeyValuePair<string, string> queryParam in queryParams)
            {
                listQueryParams.Add(string.Format("{0}={1}", Uri.EscapeDataString(queryParam.Key), Uri.EscapeDataString(queryParam.Value)));
            }
            if (listQueryParams.Count > 0)
            {
                queryString = "?" + string.Join("&", listQueryParams.ToArray());
            }
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(optOutRequestModel).ToString(), "application/json", 1, (SeamResponse seamResponse) =>
            {
                OptOutHandlerResult result = new OptOutHandlerResult();
                result.SeamResponse = seamResponse;

                var code = seamResponse.ResponseCode;
                // Invoked whatever the status, with no logging on failure, unlike the opt-in path.
                if (callback != null)
                {
                    callback(result);
                }
            }));
        }
        /// <summary>
        /// Forwards with no query parameters.
        /// </summary>
        public virtual void optOutHandler(OptOutRequestModel optOutRequestModel, Action<OptOutHandlerResult> callback = null) {
            optOutHandler(optOutRequestModel, new Dictionary<string, string>(), callback);
        }
        #endregion optOutHandler
        #region deleteHandler
        /**
         * 
         * 
         * @param deleteUserEntityRequestModel Details of a given user id to log that they have agreed to the terms currently active (required)
         */
        public virtual void deleteHandler(DeleteUserEntityRequestModel deleteUserEntityRequestModel, Dictionary<string, string> queryParams, Action<DeleteHandlerResult> callback = null) {
            // Posts the user ids to remove; DeleteUserEntityRequestModel holds lists, so several
            // ids of each kind can go in one call.
            var path = "/gdpr/v1/removerecord";
            var queryString = "";
            var listQueryParams = new List<string>();
            foreach (KeyValuePair<string, string> queryParam in queryParams)
            {
                listQueryParams.Add(string.Format("{0}={1}", Uri.EscapeDataString(queryParam.Key), Uri.EscapeDataString(queryParam.Value)));
            }
            if (listQueryParams.Count > 0)
            {
                queryString = "?" + string.Join("&", listQueryParams.ToArray());
            }
            // Passes 3 to SeamRequest.post, as searchHandler does; the other four endpoints pass
            // 1.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(deleteUserEntityRequestModel).ToString(), "application/json", 3, (SeamResponse seamResponse) =>
            {
                DeleteHandlerResult result = new DeleteHandlerResult();
                result.SeamResponse = seamResponse;

                var code = seamResponse.ResponseCode;
                // Callback fires for every status; nothing is parsed or logged here.
                if (callback != null)
                {
                    callback(result);
                }
            }));
        }
        /// <summary>
        /// Forwards with no query parameters.
        /// </summary>
        public virtual void deleteHandler(DeleteUserEntityRequestModel deleteUserEntityRequestModel, Action<DeleteHandlerResult> callback = null) {
            deleteHandler(deleteUserEntityRequestModel, new Dictionary<string, string>(), callback);
        }
        #endregion deleteHandler
        #region searchHandler
        /**
         * 
         * 
         * @param deleteUserEntityRequestModel Details of a given user id to log that they have agreed to the terms currently active (required)
         */
        public virtual void searchHandler(DeleteUserEntityRequestModel deleteUserEntityRequestModel, Dictionary<string, string> queryParams, Action<SearchHandlerResult> callback = null) {
            // Posts to the search path, reusing DeleteUserEntityRequestModel as the body, so it
            // takes the same four id lists as deleteHandler.
            var path = "/gdpr/v1/searchrecord";
            var queryString = "";
            var listQueryParams = new List<string>();
            foreach (KeyValuePair<string, string> queryParam in queryParams)
            {
                listQueryParams.Add(string.Format("{0}={1}", Uri.EscapeDataString(queryParam.Key), Uri.EscapeDataString(queryParam.Value)));
            }
            if (listQueryParams.Count > 0)
            {
                queryString = "?" + string.Join("&", listQueryParams.ToArray());
            }
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(deleteUserEntityRequestModel).ToString(), "application/json", 3, (SeamResponse seamResponse) =>
            {
                SearchHandlerResult result = new SearchHandlerResult();
                result.SeamResponse = seamResponse;

                var code = seamResponse.ResponseCode;
                // As in deleteHandler, the result adds no model, so any returned data is reachable
                // only through result.SeamResponse.
                if (callback != null)
                {
                    callback(result);
                }
            }));
        }
        /// <summary>
        /// Forwards with no query parameters.
        /// </summary>
        public virtual void searchHandler(DeleteUserEntityRequestModel deleteUserEntityRequestModel, Action<SearchHandlerResult> callback = null) {
            searchHandler(deleteUserEntityRequestModel, new Dictionary<string, string>(), callback);
        }
        #endregion searchHandler
    }
}
