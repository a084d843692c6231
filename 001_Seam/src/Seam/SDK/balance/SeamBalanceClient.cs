/*
 * Wraps the balance service's HTTP routes as callback-based methods for a Unity client. Each route
 * method fills the placeholders of a fixed route template from a path object and appends a query
 * string built from a dictionary, with every key and value escaped. If a required path value is
 * null or a required query key is absent, the method logs an error and returns without sending
 * anything and without calling the callback. Otherwise it serializes any request model to JSON and
 * starts a SeamRequest coroutine through SeamMonobehavior.RunCoroutine. The response lambda wraps
 * the SeamResponse in a per-route result object, deserializing the body only when the status is
 * Ok, and all requests share the one SeamClient given to the constructor.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Core;
using Seam.SDK.balance.Result;
using Seam.SDK.balance.Model;
using Seam.SDK.balance.Path;
using Seam.SDK.Utils.Json;
using UnityEngine;

namespace Seam.SDK.balance {

  public class SeamBalanceClient : SeamBalance {
    /// <summary>
    /// Every SeamRequest call in this class receives this instance, and the OperateAsMaster setter
    /// writes to it, so its state is shared by all requests this class issues.
    /// </summary>
    private SeamClient seamClient;

    /// <summary>
    /// Write-only: there is no getter, so the current flag can only be read from the SeamClient
    /// itself. Setting it between calls changes the state of the SeamClient that every later call
    /// passes to SeamRequest.
    /// </summary>
    public bool OperateAsMaster {
      set {
        seamClient.OperateAsMaster = value;
      }
    }
    /// <summary>
    /// The argument is stored without a null check; a null client makes the OperateAsMaster setter
    /// throw NullReferenceException.
    /// </summary>
    public SeamBalanceClient(SeamClient seamClient) {
      this.seamClient = seamClient;
    }

    /// <summary>
    /// Each call returns a new builder, so configuring one builder has no effect on another.
    /// </summary>
    public static SeamBalanceClientBuilder Builder() {
      return new SeamBalanceClientBuilder();
    }

    /// Balance Search
    ///
    ///<code>
    ///balanceClient.balanceSearch((result) => {
    ///  Debug.Log("Status Code: " + result.SeamResponse.ResponseCode);
    ///});
    ///</code>
    ///
    public void balanceSearch(Dictionary<string, string> queryParams, Action<BalanceSearchResult> callback = null) {
      // This route has no placeholders, so the only caller input that shapes the URL is the query
      // dictionary.
      var data = "/balance/v1/balance/search";
      var queryString = "";
      var queryArray = new List<string>();

      // "query" is the one mandatory key here. ContainsKey only proves the key exists, so a
      // present key with a null value passes this check and then makes Uri.EscapeDataString throw
      // ArgumentNullException in the loop below. A null dictionary throws NullReferenceException
      // at this point. On this early return no request is started and the callback is never
      // called.
      if (!queryParams.ContainsKey("query")) {
        Debug.LogError("balanceSearch response failed: " +
        "query request querystring param is required");
        return;
      }

      // Keys and values are percent-escaped separately and joined with "=", in the dictionary's
      // enumeration order. Example: {"query": "gold coins", "limit": "5"} gives
      // "query=gold%20coins" and "limit=5".
      foreach (KeyValuePair<string, string> KeyVal in queryParams) {
        queryArray.Add(string.Format("{0}={1}", Uri.EscapeDataString(KeyVal.Key), Uri.EscapeDataString(KeyVal.Value)));
      }


      // Keeps an empty dictionary from producing a bare trailing "?". In this method the check
      // above guarantees at least one entry, so the prefix is always added. Continuing the
      // example, the URL tail becomes "?query=gold%20coins&limit=5".
      if (queryArray.Count > 0) {
        queryString = "?" + String.Join("&", queryArray.ToArray());
      }
      // A GET with no session token. The outcome reaches the caller only through the lambda; the
      // method itself returns nothing.
      SeamMonobehavior.RunCoroutine(SeamRequest.get(this.seamClient, data + queryString, 3, (seamResponse) => {
        // A result object is built for every response, success or failure, so the callback always
        // gets SeamResponse even when no model is parsed.
        var ret = new BalanceSearchResult();
        ret.SeamResponse = seamResponse;

        // Only Ok triggers deserialization. Any other code leaves
        // BalanceV1BalanceSearchResponseModel at its default, so callers must check the status
        // before reading the model.
        switch (seamResponse.ResponseCode) {
          case SeamHttpStatusCodes.Ok:
            ret.BalanceV1BalanceSearchResponseModel = JsonHelpers.AutoDeserialize<Seam.SDK.balance.Model.BalanceV1BalanceSearchResponseModel>(seamResponse.Json);
            break;
          default:
            // The log carries both the status code and the raw response JSON, which is the only
            // record of a failure when no callback is supplied.
            Debug.LogError("balanceSearch response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
            break;
        }

        // The callback is optional. Without one the request is still sent and non-Ok responses are
        // still logged, but the parsed result is discarded.
        if (callback != null) {
          callback(ret);
        }
      })
      );
    }

    /// POST /balance/v1/endreserve/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}
    ///
    ///<code>
    ///balanceClient.postEndReserveBalance((result) => {
    ///  Debug.Log("Status Code: " + result.SeamResponse.ResponseCode);
    ///});
    ///</code>
    ///
    public void postEndReserveBalance(BalanceV1AdjustmentRequestModel balanceV1AdjustmentRequestModel, PostEndReserveBalancePathObject pathParams, Dictionary<string, string> queryParams, Action<PostEndReserveBalanceResult> callback = null) {

      // The five placeholders are filled one at a time by the checks and Replace calls below.
      // Every template that carries them uses the same order: idProvider, appId, entityType,
      // entityId, balanceType.
      var data = "/balance/v1/endreserve/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}";

      // The path values are checked in template order, and the first null one is the only one
      // reported. The earlier Replace calls only touched the local string, so returning here
      // leaves nothing half done. A null pathParams throws NullReferenceException on this first
      // access.
      if (pathParams.idProvider == null) {
        Debug.LogError("postEndReserveBalance response failed: " +
        "idProvider request path param is required");
        return;
      }

      // Replace swaps every occurrence of the placeholder for the value exactly as given. Path
      // values are not escaped, unlike query keys and values. Example: idProvider "p1", appId
      // "app1", entityType "user", entityId "42" and balanceType "coins" yield
      // "/balance/v1/endreserve/p1/app1/user/42/coins".
      data = data.Replace("{" + "idProvider" + "}", pathParams.idProvider);

      if (pathParams.appId == null) {
        Debug.LogError("postEndReserveBalance response failed: " +
        "appId request path param is required");
        return;
      }

      data = data.Replace("{" + "appId" + "}", pathParams.appId);

      if (pathParams.entityType == null) {
        Debug.LogError("postEndReserveBalance response failed: " +
        "entityType request path param is required");
        return;
      }

      data = data.Replace("{" + "entityType" + "}", pathParams.entityType);

      if (pathParams.entityId == null) {
        Debug.LogError("postEndReserveBalance response failed: " +
        "entityId request path param is required");
        return;
      }

      data = data.Replace("{" + "entityId" + "}", pathParams.entityId);

      if (pathParams.balanceType == null) {
        Debug.LogError("postEndReserveBalance response failed: " +
        "balanceType request path param is required");
        return;
      }

      data = data.Replace("{" + "balanceType" + "}", pathParams.balanceType);
      // Query handling has no required key here, so an empty dictionary is valid and produces a
      // URL with no "?" at all.
      var queryString = "";
      var queryArray = new List<string>();

      foreach (KeyValuePair<string, string> KeyVal in queryParams) {
        queryArray.Add(string.Format("{0}={1}", Uri.EscapeDataString(KeyVal.Key), Uri.EscapeDataString(KeyVal.Value)));
      }


      if (queryArray.Count > 0) {
        queryString = "?" + String.Join("&", queryArray.ToArray());
      }
      // The model is turned into a JSON string here, before the coroutine starts, so changes the
      // caller makes to the model after this call do not reach the request body. The content type
      // is fixed to application/json.
      SeamMonobehavior.RunCoroutine(SeamRequest.post(this.seamClient, data + queryString, JsonHelpers.Serialize(balanceV1AdjustmentRequestModel).ToString(),  "application/json", 3, (seamResponse) => {
        var ret = new PostEndReserveBalanceResult();
        ret.SeamResponse = seamResponse;


        switch (seamResponse.ResponseCode) {
          case SeamHttpStatusCodes.Ok:
            // On Ok the body is parsed as a single balance. The reserve, clone, get, post and
            // delete balance routes all parse into this same model type.
            ret.BalanceV1BalanceResponseModel = JsonHelpers.AutoDeserialize<Seam.SDK.balance.Model.BalanceV1BalanceResponseModel>(seamResponse.Json);
            break;
          default:
            Debug.LogError("postEndReserveBalance response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
            break;
        }

        if (callback != null) {
          callback(ret);
        }
      })
      );
    }
    /// <summary>
    /// Supplies a fresh empty dictionary, so the URL carries no query string. The path validation
    /// and callback behaviour of the full overload apply unchanged.
    /// </summary>
    public void postEndReserveBalance(BalanceV1AdjustmentRequestModel balanceV1AdjustmentRequestModel, PostEndReserveBalancePathObject pathParams, Action<PostEndReserveBalanceResult> callback = null) {
      this.postEndReserveBalance(balanceV1AdjustmentRequestModel,  pathParams, new Dictionary<string,string>(), callback);
    }

    /// POST /balance/v1/reserve/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}
    ///
    ///<code>
    ///balanceClient.postReserveBalance((result) => {
    ///  Debug.Log("Status Code: " + result.SeamResponse.ResponseCode);
    ///});
    ///</code>
    ///
    public void postReserveBalance(BalanceV1AdjustmentRequestModel balanceV1AdjustmentRequestModel, PostReserveBalancePathObject pathParams, Dictionary<string, string> queryParams, Action<PostReserveBalanceResult> callback = null) {

      // Identical in flow to postEndReserveBalance; only the "reserve" route segment and the
      // result type differ.
      var data = "/balance/v1/reserve/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}";

      // As in the other route methods, a null path value stops the call before any request is
      // made, and the callback is not invoked.
      if (pathParams.idProvider == null) {
        Debug.LogError("postReserveBalance response failed: " +
        "idProvider request path param is required");
        return;
      }

      data = data.Replace("{" + "idProvider" + "}", pathParams.idProvider);

      if (pathParams.appId == null) {
        Debug.LogError("postReserveBalance response failed: " +
        "appId request path param is required");
        return;
      }

      data = data.Replace("{" + "appId" + "}", pathParams.appId);

      if (pathParams.entityType == null) {
        Debug.LogError("postReserveBalance response failed: " +
        "entityType request path param is required");
        return;
      }

      data = data.Replace("{" + "entityType" + "}", pathParams.entityType);

      if (pathParams.entityId == null) {
        Debug.LogError("postReserveBalance response failed: " +
        "entityId request path param is required");
        return;
      }

      data = data.Replace("{" + "entityId" + "}", pathParams.entityId);

      if (pathParams.balanceType == null) {
        Debug.LogError("postReserveBalance response failed: " +
        "balanceType request path param is required");
        return;
      }

      data = data.Replace("{" + "balanceType" + "}", pathParams.balanceType);
      var queryString = "";
      var queryArray = new List<string>();

      foreach (KeyValuePair<string, string> KeyVal in queryParams) {
        queryArray.Add(string.Format("{0}={1}", Uri.EscapeDataString(KeyVal.Key), Uri.EscapeDataString(KeyVal.Value)));
      }


      if (queryArray.Count > 0) {
        queryString = "?" + String.Join("&", queryArray.ToArray());
      }
      // Sends the serialized adjustment model with the same integer argument 3 used by the other
      // token-less calls.
      SeamMonobehavior.RunCoroutine(SeamRequest.post(this.seamClient, data + queryString, JsonHelpers.Serialize(balanceV1AdjustmentRequestModel).ToString(),  "application/json", 3, (seamResponse) => {
        var ret = new PostReserveBalanceResult();
        ret.SeamResponse = seamResponse;


        switch (seamResponse.ResponseCode) {
          case SeamHttpStatusCodes.Ok:
            // A successful reserve returns the balance model, not an adjustment model, so callers
            // read BalanceV1BalanceResponseModel.
            ret.BalanceV1BalanceResponseModel = JsonHelpers.AutoDeserialize<Seam.SDK.balance.Model.BalanceV1BalanceResponseModel>(seamResponse.Json);
            break;
          default:
            Debug.LogError("postReserveBalance response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
            break;
        }

        if (callback != null) {
          callback(ret);
        }
      })
      );
    }
    /// <summary>
    /// Forwards an empty query dictionary, which yields a bare path with no "?".
    /// </summary>
    public void postReserveBalance(BalanceV1AdjustmentRequestModel balanceV1AdjustmentRequestModel, PostReserveBalancePathObject pathParams, Action<PostReserveBalanceResult> callback = null) {
      this.postReserveBalance(balanceV1AdjustmentRequestModel,  pathParams, new Dictionary<string,string>(), callback);
    }

    /// POST /balance/v1/balance/adjustment/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}
    ///
    ///<code>
    ///balanceClient.postAdjustment((result) => {
    ///  Debug.Log("Status Code: " + result.SeamResponse.ResponseCode);
    ///});
    ///</code>
    ///
    public void postAdjustment(BalanceV1AdjustmentRequestModel balanceV1AdjustmentRequestModel, PostAdjustmentPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<PostAdjustmentResult> callback = null) {

      // This overload takes an explicit sessionToken. The overload after it builds the same path
      // and query string but calls SeamRequest without a token.
      var data = "/balance/v1/balance/adjustment/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}";

      // The null checks run in template order; a missing idProvider is reported even if later
      // values are also missing.
      if (pathParams.idProvider == null) {
        Debug.LogError("postAdjustment response failed: " +
        "idProvider request path param is required");
        return;
      }

      data = data.Replace("{" + "idProvider" + "}", pathParams.idProvider);

      if (pathParams.appId == null) {
        Debug.LogError("postAdjustment response failed: " +
        "appId request path param is required");
        return;
      }

      data = data.Replace("{" + "appId" + "}", pathParams.appId);

      if (pathParams.entityType == null) {
        Debug.LogError("postAdjustment response failed: " +
        "entityType request path param is required");
        return;
      }

      data = data.Replace("{" + "entityType" + "}", pathParams.entityType);

      if (pathParams.entityId == null) {
        Debug.LogError("postAdjustment response failed: " +
        "entityId request path param is required");
        return;
      }

      data = data.Replace("{" + "entityId" + "}", pathParams.entityId);

      if (pathParams.balanceType == null) {
        Debug.LogError("postAdjustment response failed: " +
        "balanceType request path param is required");
        return;
      }

      data = data.Replace("{" + "balanceType" + "}", pathParams.balanceType);
      var queryString = "";
      var queryArray = new List<string>();

      foreach (KeyValuePair<string, string> KeyVal in queryParams) {
        queryArray.Add(string.Format("{0}={1}", Uri.EscapeDataString(KeyVal.Key), Uri.EscapeDataString(KeyVal.Value)));
      }


      if (queryArray.Count > 0) {
        queryString = "?" + String.Join("&", queryArray.ToArray());
      }
      // The sessionToken is passed to SeamRequest.post along with the trailing integer 2, where
      // the token-less calls in this class pass 3.
      SeamMonobehavior.RunCoroutine(SeamRequest.post(this.seamClient, data + queryString, JsonHelpers.Serialize(balanceV1AdjustmentRequestModel).ToString(),  "application/json", sessionToken, 2, (seamResponse) => {
        var ret = new PostAdjustmentResult();
        ret.SeamResponse = seamResponse;


        switch (seamResponse.ResponseCode) {
          case SeamHttpStatusCodes.Ok:
            // Adjustment routes parse into BalanceV1AdjustmentResponseModel, unlike the reserve
            // and balance routes, which parse a balance model.
            ret.BalanceV1AdjustmentResponseModel = JsonHelpers.AutoDeserialize<Seam.SDK.balance.Model.BalanceV1AdjustmentResponseModel>(seamResponse.Json);
            break;
          default:
            Debug.LogError("postAdjustment response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
            break;
        }

        if (callback != null) {
          callback(ret);
        }
      })
      );
    }
    /// <summary>
    /// Token-less twin of the preceding method. It repeats the whole path and query construction
    /// rather than delegating, so a route change must be made in both methods.
    /// </summary>
    public void postAdjustment(BalanceV1AdjustmentRequestModel balanceV1AdjustmentRequestModel, PostAdjustmentPathObject pathParams, Dictionary<string, string> queryParams, Action<PostAdjustmentResult> callback = null) {

      var data = "/balance/v1/balance/adjustment/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}";

      if (pathParams.idProvider == null) {
        Debug.LogError("postAdjustment response failed: " +
        "idProvider request path param is required");
        return;
      }

      data = data.Replace("{" + "idProvider" + "}", pathParams.idProvider);

      if (pathParams.appId == null) {
        Debug.LogError("postAdjustment response failed: " +
        "appId request path param is required");
        return;
      }

      data = data.Replace("{" + "appId" + "}", pathParams.appId);

      if (pathParams.entityType == null) {
        Debug.LogError("postAdjustment response failed: " +
        "entityType request path param is required");
        return;
      }

      data = data.Replace("{" + "entityType" + "}", pathParams.entityType);

      if (pathParams.entityId == null) {
        Debug.LogError("postAdjustment response failed: " +
        "entityId request path param is required");
        return;
      }

      data = data.Replace("{" + "entityId" + "}", pathParams.entityId);

      if (pathParams.balanceType == null) {
        Debug.LogError("postAdjustment response failed: " +
        "balanceType request path param is required");
        return;
      }

      data = data.Replace("{" + "balanceType" + "}", pathParams.balanceType);
      var queryString = "";
      var queryArray = new List<string>();

      foreach (KeyValuePair<string, string> KeyVal in queryParams) {
        queryArray.Add(string.Format("{0}={1}", Uri.EscapeDataString(KeyVal.Key), Uri.EscapeDataString(KeyVal.Value)));
      }


      if (queryArray.Count > 0) {
        queryString = "?" + String.Join("&", queryArray.ToArray());
      }
      // Uses the SeamRequest.post overload without a token, with the integer argument 3.
      SeamMonobehavior.RunCoroutine(SeamRequest.post(this.seamClient, data + queryString, JsonHelpers.Serialize(balanceV1AdjustmentRequestModel).ToString(),  "application/json", 3, (seamResponse) => {
        var ret = new PostAdjustmentResult();
        ret.SeamResponse = seamResponse;


        switch (seamResponse.ResponseCode) {
          case SeamHttpStatusCodes.Ok:
            ret.BalanceV1AdjustmentResponseModel = JsonHelpers.AutoDeserialize<Seam.SDK.balance.Model.BalanceV1AdjustmentResponseModel>(seamResponse.Json);
            break;
          // Unlike the token overload, a non-Ok status is not logged here. The caller learns of a
          // failure only through result.SeamResponse, and not at all if no callback is given.
          default:
            break;
        }

        if (callback != null) {
          callback(ret);
        }
      })
      );
    }

    /// POST /balance/v1/balance/adjustments
    ///
    ///<code>
    ///balanceClient.postAdjustments((result) => {
    ///  Debug.Log("Status Code: " + result.SeamResponse.ResponseCode);
    ///});
    ///</code>
    ///
    public void postAdjustments(BalanceV1AdjustmentsRequestModel balanceV1AdjustmentsRequestModel, Dictionary<string, string> queryParams, Action<PostAdjustmentsResult> callback = null) {

      // A fixed route with no placeholders; which balances are adjusted is carried entirely in the
      // request body.
      var data = "/balance/v1/balance/adjustments";
      var queryString = "";
      var queryArray = new List<string>();

      // No query key is required, so an empty dictionary yields no query string.
      foreach (KeyValuePair<string, string> KeyVal in queryParams) {
        queryArray.Add(string.Format("{0}={1}", Uri.EscapeDataString(KeyVal.Key), Uri.EscapeDataString(KeyVal.Value)));
      }


      if (queryArray.Count > 0) {
        queryString = "?" + String.Join("&", queryArray.ToArray());
      }
      // The plural request model is serialized to JSON once, at call time, and sent as the whole
      // body.
      SeamMonobehavior.RunCoroutine(SeamRequest.post(this.seamClient, data + queryString, JsonHelpers.Serialize(balanceV1AdjustmentsRequestModel).ToString(),  "application/json", 3, (seamResponse) => {
        var ret = new PostAdjustmentsResult();
        ret.SeamResponse = seamResponse;

        switch (seamResponse.ResponseCode) {
          case SeamHttpStatusCodes.Ok:
            // On Ok the body parses into BalanceV1PostAdjustmentsResponseModel, a different model
            // from the single-adjustment response.
            ret.BalanceV1PostAdjustmentsResponseModel = JsonHelpers.AutoDeserialize<Seam.SDK.balance.Model.BalanceV1PostAdjustmentsResponseModel>(seamResponse.Json);
            break;
          default:
            Debug.LogError("postAdjustments response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
            break;
        }

        if (callback != null) {
          callback(ret);
        }
      })
      );
    }
    /// <summary>
    /// Convenience form with no query parameters; it forwards a new empty dictionary.
    /// </summary>
    public void postAdjustments(BalanceV1AdjustmentsRequestModel balanceV1AdjustmentsRequestModel, Action<PostAdjustmentsResult> callback = null) {
      this.postAdjustments(balanceV1AdjustmentsRequestModel, new Dictionary<string,string>(), callback);
    }

    /// POST /balance/v1/balance/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}/clone
    ///
    ///<code>
    ///balanceClient.cloneBalance((result) => {
    ///  Debug.Log("Status Code: " + result.SeamResponse.ResponseCode);
    ///});
    ///</code>
    ///
    public void cloneBalance(BalanceV1CloneRequestModel balanceV1CloneRequestModel, CloneBalancePathObject pathParams, Dictionary<string, string> queryParams, Action<CloneBalanceResult> callback = null) {

      // The placeholders sit before the "/clone" suffix. Example: "p1", "app1", "user", "42",
      // "coins" give "/balance/v1/balance/p1/app1/user/42/coins/clone".
      var data = "/balance/v1/balance/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}/clone";

      // A null path value ends the call here, with a logged error and no callback.
      if (pathParams.idProvider == null) {
        Debug.LogError("cloneBalance response failed: " +
        "idProvider request path param is required");
        return;
      }

      data = data.Replace("{" + "idProvider" + "}", pathParams.idProvider);

      if (pathParams.appId == null) {
        Debug.LogError("cloneBalance response failed: " +
        "appId request path param is required");
        return;
      }

      data = data.Replace("{" + "appId" + "}", pathParams.appId);

      if (pathParams.entityType == null) {
        Debug.LogError("cloneBalance response failed: " +
        "entityType request path param is required");
        return;
      }

      data = data.Replace("{" + "entityType" + "}", pathParams.entityType);

      if (pathParams.entityId == null) {
        Debug.LogError("cloneBalance response failed: " +
        "entityId request path param is required");
        return;
      }

      data = data.Replace("{" + "entityId" + "}", pathParams.entityId);

      if (pathParams.balanceType == null) {
        Debug.LogError("cloneBalance response failed: " +
        "balanceType request path param is required");
        return;
      }

      data = data.Replace("{" + "balanceType" + "}", pathParams.balanceType);
      var queryString = "";
      var queryArray = new List<string>();

      foreach (KeyValuePair<string, string> KeyVal in queryParams) {
        queryArray.Add(string.Format("{0}={1}", Uri.EscapeDataString(KeyVal.Key), Uri.EscapeDataString(KeyVal.Value)));
      }


      if (queryArray.Count > 0) {
        queryString = "?" + String.Join("&", queryArray.ToArray());
      }
      // The body comes from BalanceV1CloneRequestModel. The path names the source balance;
      // anything else the request needs has to be carried in that model.
      SeamMonobehavior.RunCoroutine(SeamRequest.post(this.seamClient, data + queryString, JsonHelpers.Serialize(balanceV1CloneRequestModel).ToString(),  "application/json", 3, (seamResponse) => {
        var ret = new CloneBalanceResult();
        ret.SeamResponse = seamResponse;


        switch (seamResponse.ResponseCode) {
          case SeamHttpStatusCodes.Ok:
            // A successful clone parses into the same balance model that getBalance returns.
            ret.BalanceV1BalanceResponseModel = JsonHelpers.AutoDeserialize<Seam.SDK.balance.Model.BalanceV1BalanceResponseModel>(seamResponse.Json);
            break;
          default:
            Debug.LogError("cloneBalance response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
            break;
        }

        if (callback != null) {
          callback(ret);
        }
      })
      );
    }
    /// <summary>
    /// Calls the full overload with an empty query dictionary.
    /// </summary>
    public void cloneBalance(BalanceV1CloneRequestModel balanceV1CloneRequestModel, CloneBalancePathObject pathParams, Action<CloneBalanceResult> callback = null) {
      this.cloneBalance(balanceV1CloneRequestModel,  pathParams, new Dictionary<string,string>(), callback);
    }

    /// Adjustments Count
    ///
    ///<code>
    ///balanceClient.getAdjustmentsCount((result) => {
    ///  Debug.Log("Status Code: " + result.SeamResponse.ResponseCode);
    ///});
    ///</code>
    ///
    public void getAdjustmentsCount(GetAdjustmentsCountPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<GetAdjustmentsCountResult> callback = null) {

      // This is the getAdjustments route with "/count" appended, so the two share their five path
      // values.
      var data = "/balance/v1/balance/adjustments/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}/count";

      // The path values are validated before the required query key, so a call missing both
      // reports only the path value.
      if (pathParams.idProvider == null) {
        Debug.LogError("getAdjustmentsCount response failed: " +
        "idProvider request path param is required");
        return;
      }

      data = data.Replace("{" + "idProvider" + "}", pathParams.idProvider);

      if (pathParams.appId == null) {
        Debug.LogError("getAdjustmentsCount response failed: " +
        "appId request path param is required");
        return;
      }

      data = data.Replace("{" + "appId" + "}", pathParams.appId);

      if (pathParams.entityType == null) {
        Debug.LogError("getAdjustmentsCount response failed: " +
        "entityType request path param is required");
        return;
      }

      data = data.Replace("{" + "entityType" + "}", pathParams.entityType);

      if (pathParams.entityId == null) {
        Debug.LogError("getAdjustmentsCount response failed: " +
        "entityId request path param is required");
        return;
      }

      data = data.Replace("{" + "entityId" + "}", pathParams.entityId);

      if (pathParams.balanceType == null) {
        Debug.LogError("getAdjustmentsCount response failed: " +
        "balanceType request path param is required");
        return;
      }

      data = data.Replace("{" + "balanceType" + "}", pathParams.balanceType);
      var queryString = "";
      var queryArray = new List<string>();

      // "start" must be present as a key. As with the "query" check in balanceSearch, a present
      // key with a null value passes here and then makes Uri.EscapeDataString throw. Example:
      // {"start": "0"} produces "?start=0".
      if (!queryParams.ContainsKey("start")) {
        Debug.LogError("getAdjustmentsCount response failed: " +
        "start request querystring param is required");
        return;
      }

      foreach (KeyValuePair<string, string> KeyVal in queryParams) {
        queryArray.Add(string.Format("{0}={1}", Uri.EscapeDataString(KeyVal.Key), Uri.EscapeDataString(KeyVal.Value)));
      }


      if (queryArray.Count > 0) {
        queryString = "?" + String.Join("&", queryArray.ToArray());
      }
      // A GET carrying the sessionToken, with the trailing integer 2 used by every token overload
      // in this class.
      SeamMonobehavior.RunCoroutine(SeamRequest.get(this.seamClient, data + queryString, sessionToken, 2, (seamResponse) => {
        var ret = new GetAdjustmentsCountResult();
        ret.SeamResponse = seamResponse;

        switch (seamResponse.ResponseCode) {
          case SeamHttpStatusCodes.Ok:
            // On Ok the body parses into BalanceV1AdjustmentsCountResponseModel; on any other
            // status that field stays at its default.
            ret.BalanceV1AdjustmentsCountResponseModel = JsonHelpers.AutoDeserialize<Seam.SDK.balance.Model.BalanceV1AdjustmentsCountResponseModel>(seamResponse.Json);
            break;
          default:
            Debug.LogError("getAdjustmentsCount response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
            break;
        }

        if (callback != null) {
          callback(ret);
        }
      })
      );
    }
    /// <summary>
    /// Token-less twin of the preceding method. It has the same path and "start" checks, but non-Ok
    /// responses are not logged.
    /// </summary>
    public void getAdjustmentsCount(GetAdjustmentsCountPathObject pathParams, Dictionary<string, string> queryParams, Action<GetAdjustmentsCountResult> callback = null) {

      var data = "/balance/v1/balance/adjustments/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}/count";

      if (pathParams.idProvider == null) {
        Debug.LogError("getAdjustmentsCount response failed: " +
        "idProvider request path param is required");
        return;
      }

      data = data.Replace("{" + "idProvider" + "}", pathParams.idProvider);

      if (pathParams.appId == null) {
        Debug.LogError("getAdjustmentsCount response failed: " +
        "appId request path param is required");
        return;
      }

      data = data.Replace("{" + "appId" + "}", pathParams.appId);

      if (pathParams.entityType == null) {
        Debug.LogError("getAdjustmentsCount response failed: " +
        "entityType request path param is required");
        return;
      }

      data = data.Replace("{" + "entityType" + "}", pathParams.entityType);

      if (pathParams.entityId == null) {
        Debug.LogError("getAdjustmentsCount response failed: " +
        "entityId request path param is required");
        return;
      }

      data = data.Replace("{" + "entityId" + "}", pathParams.entityId);

      if (pathParams.balanceType == null) {
        Debug.LogError("getAdjustmentsCount response failed: " +
        "balanceType request path param is required");
        return;
      }

      data = data.Replace("{" + "balanceType" + "}", pathParams.balanceType);
      var queryString = "";
      var queryArray = new List<string>();

      // The same mandatory "start" check as the token overload. When it fails, the path string
      // already built is discarded and the callback is not called.
      if (!queryParams.ContainsKey("start")) {
        Debug.LogError("getAdjustmentsCount response failed: " +
        "start request querystring param is required");
        return;
      }

      foreach (KeyValuePair<string, string> KeyVal in queryParams) {
        queryArray.Add(string.Format("{0}={1}", Uri.EscapeDataString(KeyVal.Key), Uri.EscapeDataString(KeyVal.Value)));
      }


      if (queryArray.Count > 0) {
        queryString = "?" + String.Join("&", queryArray.ToArray());
      }
      // Uses the SeamRequest.get overload without a token, with the integer argument 3.
      SeamMonobehavior.RunCoroutine(SeamRequest.get(this.seamClient, data + queryString, 3, (seamResponse) => {
        var ret = new GetAdjustmentsCountResult();
        ret.SeamResponse = seamResponse;

        switch (seamResponse.ResponseCode) {
          case SeamHttpStatusCodes.Ok:
            ret.BalanceV1AdjustmentsCountResponseModel = JsonHelpers.AutoDeserialize<Seam.SDK.balance.Model.BalanceV1AdjustmentsCountResponseModel>(seamResponse.Json);
            break;
          // A non-Ok status falls through silently; only the callback's SeamResponse reveals it.
          default:
            break;
        }

        if (callback != null) {
          callback(ret);
        }
      })
      );
    }

    /// GET /balance/v1/balance/adjustments/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}
    ///
    ///<code>
    ///balanceClient.getAdjustments((result) => {
    ///  Debug.Log("Status Code: " + result.SeamResponse.ResponseCode);
    ///});
    ///</code>
    ///
    public void getAdjustments(GetAdjustmentsPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<GetAdjustmentsResult> callback = null) {

      // This route has the same placeholders as the count route, without the "/count" suffix. No
      // query key is required here.
      var data = "/balance/v1/balance/adjustments/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}";

      if (pathParams.idProvider == null) {
        Debug.LogError("getAdjustments response failed: " +
        "idProvider request path param is required");
        return;
      }

      data = data.Replace("{" + "idProvider" + "}", pathParams.idProvider);

      if (pathParams.appId == null) {
        Debug.LogError("getAdjustments response failed: " +
        "appId request path param is required");
        return;
      }

      data = data.Replace("{" + "appId" + "}", pathParams.appId);

      if (pathParams.entityType == null) {
        Debug.LogError("getAdjustments response failed: " +
        "entityType request path param is required");
        return;
      }

      data = data.Replace("{" + "entityType" + "}", pathParams.entityType);

      if (pathParams.entityId == null) {
        Debug.LogError("getAdjustments response failed: " +
        "entityId request path param is required");
        return;
      }

      data = data.Replace("{" + "entityId" + "}", pathParams.entityId);

      if (pathParams.balanceType == null) {
        Debug.LogError("getAdjustments response failed: " +
        "balanceType request path param is required");
        return;
      }

      data = data.Replace("{" + "balanceType" + "}", pathParams.balanceType);
      var queryString = "";
      var queryArray = new List<string>();

      foreach (KeyValuePair<string, string> KeyVal in queryParams) {
        queryArray.Add(string.Format("{0}={1}", Uri.EscapeDataString(KeyVal.Key), Uri.EscapeDataString(KeyVal.Value)));
      }


      if (queryArray.Count > 0) {
        queryString = "?" + String.Join("&", queryArray.ToArray());
      }
      // A GET with the session token and the integer argument 2.
      SeamMonobehavior.RunCoroutine(SeamRequest.get(this.seamClient, data + queryString, sessionToken, 2, (seamResponse) => {
        var ret = new GetAdjustmentsResult();
        ret.SeamResponse = seamResponse;

        switch (seamResponse.ResponseCode) {
          case SeamHttpStatusCodes.Ok:
            // On Ok the body parses into BalanceV1AdjustmentsResponseModel, the same type
            // postRewriteBalance accepts as its request body.
            ret.BalanceV1AdjustmentsResponseModel = JsonHelpers.AutoDeserialize<Seam.SDK.balance.Model.BalanceV1AdjustmentsResponseModel>(seamResponse.Json);
            break;
          default:
            Debug.LogError("getAdjustments response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
            break;
        }

        if (callback != null) {
          callback(ret);
        }
      })
      );
    }
    /// <summary>
    /// Token-less twin. It repeats the path building and sends the request without a token.
    /// </summary>
    public void getAdjustments(GetAdjustmentsPathObject pathParams, Dictionary<string, string> queryParams, Action<GetAdjustmentsResult> callback = null) {

      var data = "/balance/v1/balance/adjustments/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}";

      if (pathParams.idProvider == null) {
        Debug.LogError("getAdjustments response failed: " +
        "idProvider request path param is required");
        return;
      }

      data = data.Replace("{" + "idProvider" + "}", pathParams.idProvider);

      if (pathParams.appId == null) {
        Debug.LogError("getAdjustments response failed: " +
        "appId request path param is required");
        return;
      }

      data = data.Replace("{" + "appId" + "}", pathParams.appId);

      if (pathParams.entityType == null) {
        Debug.LogError("getAdjustments response failed: " +
        "entityType request path param is required");
        return;
      }

      data = data.Replace("{" + "entityType" + "}", pathParams.entityType);

      if (pathParams.entityId == null) {
        Debug.LogError("getAdjustments response failed: " +
        "entityId request path param is required");
        return;
      }

      data = data.Replace("{" + "entityId" + "}", pathParams.entityId);

      if (pathParams.balanceType == null) {
        Debug.LogError("getAdjustments response failed: " +
        "balanceType request path param is required");
        return;
      }

      data = data.Replace("{" + "balanceType" + "}", pathParams.balanceType);
      var queryString = "";
      var queryArray = new List<string>();

      foreach (KeyValuePair<string, string> KeyVal in queryParams) {
        queryArray.Add(string.Format("{0}={1}", Uri.EscapeDataString(KeyVal.Key), Uri.EscapeDataString(KeyVal.Value)));
      }


      if (queryArray.Count > 0) {
        queryString = "?" + String.Join("&", queryArray.ToArray());
      }
      // Uses the token-less SeamRequest.get with the integer argument 3.
      SeamMonobehavior.RunCoroutine(SeamRequest.get(this.seamClient, data + queryString, 3, (seamResponse) => {
        var ret = new GetAdjustmentsResult();
        ret.SeamResponse = seamResponse;

        switch (seamResponse.ResponseCode) {
          case SeamHttpStatusCodes.Ok:
            ret.BalanceV1AdjustmentsResponseModel = JsonHelpers.AutoDeserialize<Seam.SDK.balance.Model.BalanceV1AdjustmentsResponseModel>(seamResponse.Json);
            break;
          // Failures are not logged in this overload; the callback's result holds the raw
          // response.
          default:
            break;
        }

        if (callback != null) {
          callback(ret);
        }
      })
      );
    }

    /// GET /balance/v1/balance/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}
    ///
    ///<code>
    ///balanceClient.getBalance((result) => {
    ///  Debug.Log("Status Code: " + result.SeamResponse.ResponseCode);
    ///});
    ///</code>
    ///
    public void getBalance(GetBalancePathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<GetBalanceResult> callback = null) {

      // postBalance and deleteBalance use this exact same route template; the HTTP method alone
      // selects reading, writing or deleting.
      var data = "/balance/v1/balance/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}";

      // A null path value aborts before any request; the callback is not called.
      if (pathParams.idProvider == null) {
        Debug.LogError("getBalance response failed: " +
        "idProvider request path param is required");
        return;
      }

      data = data.Replace("{" + "idProvider" + "}", pathParams.idProvider);

      if (pathParams.appId == null) {
        Debug.LogError("getBalance response failed: " +
        "appId request path param is required");
        return;
      }

      data = data.Replace("{" + "appId" + "}", pathParams.appId);

      if (pathParams.entityType == null) {
        Debug.LogError("getBalance response failed: " +
        "entityType request path param is required");
        return;
      }

      data = data.Replace("{" + "entityType" + "}", pathParams.entityType);

      if (pathParams.entityId == null) {
        Debug.LogError("getBalance response failed: " +
        "entityId request path param is required");
        return;
      }

      data = data.Replace("{" + "entityId" + "}", pathParams.entityId);

      if (pathParams.balanceType == null) {
        Debug.LogError("getBalance response failed: " +
        "balanceType request path param is required");
        return;
      }

      data = data.Replace("{" + "balanceType" + "}", pathParams.balanceType);
      var queryString = "";
      var queryArray = new List<string>();

      foreach (KeyValuePair<string, string> KeyVal in queryParams) {
        queryArray.Add(string.Format("{0}={1}", Uri.EscapeDataString(KeyVal.Key), Uri.EscapeDataString(KeyVal.Value)));
      }


      if (queryArray.Count > 0) {
        queryString = "?" + String.Join("&", queryArray.ToArray());
      }
      // A GET with the session token and the integer argument 2.
      SeamMonobehavior.RunCoroutine(SeamRequest.get(this.seamClient, data + queryString, sessionToken, 2, (seamResponse) => {
        var ret = new GetBalanceResult();
        ret.SeamResponse = seamResponse;

        switch (seamResponse.ResponseCode) {
          case SeamHttpStatusCodes.Ok:
            // On Ok the body parses into BalanceV1BalanceResponseModel; otherwise the model stays
            // at its default and the failure is logged.
            ret.BalanceV1BalanceResponseModel = JsonHelpers.AutoDeserialize<Seam.SDK.balance.Model.BalanceV1BalanceResponseModel>(seamResponse.Json);
            break;
          default:
            Debug.LogError("getBalance response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
            break;
        }

        if (callback != null) {
          callback(ret);
        }
      })
      );
    }
    /// <summary>
    /// Token-less twin, with identical path and query building.
    /// </summary>
    public void getBalance(GetBalancePathObject pathParams, Dictionary<string, string> queryParams, Action<GetBalanceResult> callback = null) {

      var data = "/balance/v1/balance/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}";

      if (pathParams.idProvider == null) {
        Debug.LogError("getBalance response failed: " +
        "idProvider request path param is required");
        return;
      }

      data = data.Replace("{" + "idProvider" + "}", pathParams.idProvider);

      if (pathParams.appId == null) {
        Debug.LogError("getBalance response failed: " +
        "appId request path param is required");
        return;
      }

      data = data.Replace("{" + "appId" + "}", pathParams.appId);

      if (pathParams.entityType == null) {
        Debug.LogError("getBalance response failed: " +
        "entityType request path param is required");
        return;
      }

      data = data.Replace("{" + "entityType" + "}", pathParams.entityType);

      if (pathParams.entityId == null) {
        Debug.LogError("getBalance response failed: " +
        "entityId request path param is required");
        return;
      }

      data = data.Replace("{" + "entityId" + "}", pathParams.entityId);

      if (pathParams.balanceType == null) {
        Debug.LogError("getBalance response failed: " +
        "balanceType request path param is required");
        return;
      }

      data = data.Replace("{" + "balanceType" + "}", pathParams.balanceType);
      var queryString = "";
      var queryArray = new List<string>();

      foreach (KeyValuePair<string, string> KeyVal in queryParams) {
        queryArray.Add(string.Format("{0}={1}", Uri.EscapeDataString(KeyVal.Key), Uri.EscapeDataString(KeyVal.Value)));
      }


      if (queryArray.Count > 0) {
        queryString = "?" + String.Join("&", queryArray.ToArray());
      }
      // Uses the token-less GET with the integer argument 3.
      SeamMonobehavior.RunCoroutine(SeamRequest.get(this.seamClient, data + queryString, 3, (seamResponse) => {
        var ret = new GetBalanceResult();
        ret.SeamResponse = seamResponse;

        switch (seamResponse.ResponseCode) {
          case SeamHttpStatusCodes.Ok:
            ret.BalanceV1BalanceResponseModel = JsonHelpers.AutoDeserialize<Seam.SDK.balance.Model.BalanceV1BalanceResponseModel>(seamResponse.Json);
            break;
          // A non-Ok status is passed to the callback without a log entry.
          default:
            break;
        }

        if (callback != null) {
          callback(ret);
        }
      })
      );
    }

    /// POST /balance/v1/balance/rewrite/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}
    ///
    ///<code>
    ///balanceClient.postRewriteBalance((result) => {
    ///  Debug.Log("Status Code: " + result.SeamResponse.ResponseCode);
    ///});
    ///</code>
    ///
    public void postRewriteBalance(BalanceV1AdjustmentsResponseModel balanceV1AdjustmentsResponseModel, PostRewriteBalancePathObject pathParams, Dictionary<string, string> queryParams, Action<PostRewriteBalanceResult> callback = null) {

      // The placeholders follow the "rewrite" segment. Example: "p1", "app1", "user", "42",
      // "coins" give "/balance/v1/balance/rewrite/p1/app1/user/42/coins".
      var data = "/balance/v1/balance/rewrite/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}";

      // The same ordered null checks as the other routes; the first missing value is logged and
      // the call returns.
      if (pathParams.idProvider == null) {
        Debug.LogError("postRewriteBalance response failed: " +
        "idProvider request path param is required");
        return;
      }

      data = data.Replace("{" + "idProvider" + "}", pathParams.idProvider);

      if (pathParams.appId == null) {
        Debug.LogError("postRewriteBalance response failed: " +
        "appId request path param is required");
        return;
      }

      data = data.Replace("{" + "appId" + "}", pathParams.appId);

      if (pathParams.entityType == null) {
        Debug.LogError("postRewriteBalance response failed: " +
        "entityType request path param is required");
        return;
      }

      data = data.Replace("{" + "entityType" + "}", pathParams.entityType);

      if (pathParams.entityId == null) {
        Debug.LogError("postRewriteBalance response failed: " +
        "entityId request path param is required");
        return;
      }

      data = data.Replace("{" + "entityId" + "}", pathParams.entityId);

      if (pathParams.balanceType == null) {
        Debug.LogError("postRewriteBalance response failed: " +
        "balanceType request path param is required");
        return;
      }

      data = data.Replace("{" + "balanceType" + "}", pathParams.balanceType);
      var queryString = "";
      var queryArray = new List<string>();

      foreach (KeyValuePair<string, string> KeyVal in queryParams) {
        queryArray.Add(string.Format("{0}={1}", Uri.EscapeDataString(KeyVal.Key), Uri.EscapeDataString(KeyVal.Value)));
      }


      if (queryArray.Count > 0) {
        queryString = "?" + String.Join("&", queryArray.ToArray());
      }
      // The body is a serialized BalanceV1AdjustmentsResponseModel, the type getAdjustments
      // produces on success, rather than a request model.
      SeamMonobehavior.RunCoroutine(SeamRequest.post(this.seamClient, data + queryString, JsonHelpers.Serialize(balanceV1AdjustmentsResponseModel).ToString(),  "application/json", 3, (seamResponse) => {
        var ret = new PostRewriteBalanceResult();
        ret.SeamResponse = seamResponse;

        // The switch has only a default branch, so no status leads to deserialization or logging.
        // The result carries nothing but SeamResponse, and callers read ResponseCode and Json from
        // it directly.
        switch (seamResponse.ResponseCode) {
          default:
            break;
        }

        // The callback still fires for every response, success or failure, because nothing above
        // returns early once the request has started.
        if (callback != null) {
          callback(ret);
        }
      })
      );
    }
    /// <summary>
    /// Forwards an empty query dictionary to the full overload.
    /// </summary>
    public void postRewriteBalance(BalanceV1AdjustmentsResponseModel balanceV1AdjustmentsResponseModel, PostRewriteBalancePathObject pathParams, Action<PostRewriteBalanceResult> callback = null) {
      this.postRewriteBalance(balanceV1AdjustmentsResponseModel,  pathParams, new Dictionary<string,string>(), callback);
    }

    /// POST /balance/v1/balance/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}
    ///
    ///<code>
    ///balanceClient.postBalance((result) => {
    ///  Debug.Log("Status Code: " + result.SeamResponse.ResponseCode);
    ///});
    ///</code>
    ///
    public void postBalance(BalanceV1BalanceRequestModel balanceV1BalanceRequestModel, PostBalancePathObject pathParams, Dictionary<string, string> queryParams, Action<PostBalanceResult> callback = null) {

      // The same template as getBalance and deleteBalance; here it is used with POST and a JSON
      // body.
      var data = "/balance/v1/balance/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}";

      // Path validation happens before serialization, so a missing path value never touches the
      // request model.
      if (pathParams.idProvider == null) {
        Debug.LogError("postBalance response failed: " +
        "idProvider request path param is required");
        return;
      }

      data = data.Replace("{" + "idProvider" + "}", pathParams.idProvider);

      if (pathParams.appId == null) {
        Debug.LogError("postBalance response failed: " +
        "appId request path param is required");
        return;
      }

      data = data.Replace("{" + "appId" + "}", pathParams.appId);

      if (pathParams.entityType == null) {
        Debug.LogError("postBalance response failed: " +
        "entityType request path param is required");
        return;
      }

      data = data.Replace("{" + "entityType" + "}", pathParams.entityType);

      if (pathParams.entityId == null) {
        Debug.LogError("postBalance response failed: " +
        "entityId request path param is required");
        return;
      }

      data = data.Replace("{" + "entityId" + "}", pathParams.entityId);

      if (pathParams.balanceType == null) {
        Debug.LogError("postBalance response failed: " +
        "balanceType request path param is required");
        return;
      }

      data = data.Replace("{" + "balanceType" + "}", pathParams.balanceType);
      var queryString = "";
      var queryArray = new List<string>();

      foreach (KeyValuePair<string, string> KeyVal in queryParams) {
        queryArray.Add(string.Format("{0}={1}", Uri.EscapeDataString(KeyVal.Key), Uri.EscapeDataString(KeyVal.Value)));
      }


      if (queryArray.Count > 0) {
        queryString = "?" + String.Join("&", queryArray.ToArray());
      }
      // BalanceV1BalanceRequestModel is serialized to a JSON string at call time and sent as
      // application/json.
      SeamMonobehavior.RunCoroutine(SeamRequest.post(this.seamClient, data + queryString, JsonHelpers.Serialize(balanceV1BalanceRequestModel).ToString(),  "application/json", 3, (seamResponse) => {
        var ret = new PostBalanceResult();
        ret.SeamResponse = seamResponse;


        switch (seamResponse.ResponseCode) {
          case SeamHttpStatusCodes.Ok:
            // On Ok the response parses into the balance model, the same type getBalance yields.
            ret.BalanceV1BalanceResponseModel = JsonHelpers.AutoDeserialize<Seam.SDK.balance.Model.BalanceV1BalanceResponseModel>(seamResponse.Json);
            break;
          default:
            Debug.LogError("postBalance response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
            break;
        }

        if (callback != null) {
          callback(ret);
        }
      })
      );
    }
    /// <summary>
    /// Convenience overload with no query parameters.
    /// </summary>
    public void postBalance(BalanceV1BalanceRequestModel balanceV1BalanceRequestModel, PostBalancePathObject pathParams, Action<PostBalanceResult> callback = null) {
      this.postBalance(balanceV1BalanceRequestModel,  pathParams, new Dictionary<string,string>(), callback);
    }

    /// Delete Balance
    ///
    ///<code>
    ///balanceClient.deleteBalance((result) => {
    ///  Debug.Log("Status Code: " + result.SeamResponse.ResponseCode);
    ///});
    ///</code>
    ///
    public void deleteBalance(DeleteBalancePathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteBalanceResult> callback = null) {

      // The same template as getBalance, sent with the DELETE method. This route has no overload
      // without the query dictionary.
      var data = "/balance/v1/balance/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}";

      // A null path value logs an error and returns; no request is made and the callback is not
      // called.
      if (pathParams.idProvider == null) {
        Debug.LogError("deleteBalance response failed: " +
        "idProvider request path param is required");
        return;
      }

      data = data.Replace("{" + "idProvider" + "}", pathParams.idProvider);

      if (pathParams.appId == null) {
        Debug.LogError("deleteBalance response failed: " +
        "appId request path param is required");
        return;
      }

      data = data.Replace("{" + "appId" + "}", pathParams.appId);

      if (pathParams.entityType == null) {
        Debug.LogError("deleteBalance response failed: " +
        "entityType request path param is required");
        return;
      }

      data = data.Replace("{" + "entityType" + "}", pathParams.entityType);

      if (pathParams.entityId == null) {
        Debug.LogError("deleteBalance response failed: " +
        "entityId request path param is required");
        return;
      }

      data = data.Replace("{" + "entityId" + "}", pathParams.entityId);

      if (pathParams.balanceType == null) {
        Debug.LogError("deleteBalance response failed: " +
        "balanceType request path param is required");
        return;
      }

      data = data.Replace("{" + "balanceType" + "}", pathParams.balanceType);
      var queryString = "";
      var queryArray = new List<string>();

      foreach (KeyValuePair<string, string> KeyVal in queryParams) {
        queryArray.Add(string.Format("{0}={1}", Uri.EscapeDataString(KeyVal.Key), Uri.EscapeDataString(KeyVal.Value)));
      }


      if (queryArray.Count > 0) {
        queryString = "?" + String.Join("&", queryArray.ToArray());
      }
      // A DELETE with no body and no session token, using the integer argument 3.
      SeamMonobehavior.RunCoroutine(SeamRequest.delete(this.seamClient, data + queryString, 3, (seamResponse) => {
        var ret = new DeleteBalanceResult();
        ret.SeamResponse = seamResponse;


        switch (seamResponse.ResponseCode) {
          case SeamHttpStatusCodes.Ok:
            // On Ok the response body is parsed into a balance model, so the callback receives the
            // balance as the server returned it.
            ret.BalanceV1BalanceResponseModel = JsonHelpers.AutoDeserialize<Seam.SDK.balance.Model.BalanceV1BalanceResponseModel>(seamResponse.Json);
            break;
          default:
            // Non-Ok responses are logged with status and body before the callback runs.
            Debug.LogError("deleteBalance response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
            break;
        }

        if (callback != null) {
          callback(ret);
        }
      })
      );
    }

    /// POST /balance/resetMongoDB
    ///
    ///<code>
    ///balanceClient.resetMongoDB((result) => {
    ///  Debug.Log("Status Code: " + result.SeamResponse.ResponseCode);
    ///});
    ///</code>
    ///
    public void resetMongoDB(Dictionary<string, string> queryParams, Action<ResetMongoDBResult> callback = null) {

      // A fixed route with no placeholders, and nothing is required of the query dictionary.
      var data = "/balance/resetMongoDB";
      var queryString = "";
      var queryArray = new List<string>();

      foreach (KeyValuePair<string, string> KeyVal in queryParams) {
        queryArray.Add(string.Format("{0}={1}", Uri.EscapeDataString(KeyVal.Key), Uri.EscapeDataString(KeyVal.Value)));
      }


      if (queryArray.Count > 0) {
        queryString = "?" + String.Join("&", queryArray.ToArray());
      }
      // The POST is sent with a null body and an empty content-type string, unlike the other POSTs
      // here, which send JSON.
      SeamMonobehavior.RunCoroutine(SeamRequest.post(this.seamClient, data + queryString, null,  "", 3, (seamResponse) => {
        var ret = new ResetMongoDBResult();
        ret.SeamResponse = seamResponse;

        // Both branches only break, so Ok and non-Ok responses are handled identically and neither
        // is logged.
        switch (seamResponse.ResponseCode) {
          case SeamHttpStatusCodes.Ok:
            break;
          default:
            break;
        }

        // The callback gets a result holding only SeamResponse; success has to be judged from its
        // ResponseCode.
        if (callback != null) {
          callback(ret);
        }
      })
      );
    }
  }
}
