/*
 * Wraps the gift HTTP endpoints for Unity. Each public method fills a path template from a path
 * object, appends escaped query pairs, and starts a SeamRequest through
 * SeamMonobehavior.RunCoroutine. A lambda then turns the SeamResponse into the matching result
 * type. Claim, create, read, update and search deserialize the body only on their expected status
 * code; on any other code they log the code and body. Delete, cleanUpTests and cleanAssignTest
 * never inspect the code. Every call uses the one SeamClient given to the constructor, and each
 * overload without queryParams forwards an empty dictionary.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Networking;
using Seam.SDK.Core;
using Seam.SDK.Security;
using Seam.SDK.gift.Path;
using Seam.SDK.gift.Result;
using Seam.SDK.gift.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.gift {
/// <summary>
/// The methods return void, so results reach the caller only through the optional callback. The
/// callback is skipped entirely when a required path or query parameter is missing, because then no
/// request is sent.
/// </summary>
public class SeamGiftClient : SeamGift {

  /// <summary>
  /// Shared by every request this instance sends. It is assigned only in the constructor.
  /// </summary>
  SeamClient seamClient;

  /// <summary>
  /// Stores the SeamClient as given, such as the one SeamGiftClientBuilder initializes. There is no
  /// null check, so a null client fails only when a request or OperateAsMaster uses it.
  /// </summary>
  public SeamGiftClient(SeamClient seamClient) {
    this.seamClient = seamClient;
  }

  /// <summary>
  /// Write-only setter that forwards to the shared SeamClient. The flag stays in effect for every
  /// later request from this instance and from anything else holding that client.
  /// </summary>
  public bool OperateAsMaster {
    set { seamClient.OperateAsMaster = value;}
  }

  /// <summary>
  /// Returns a new builder on each call.
  /// </summary>
  public static SeamGiftClientBuilder Builder() {
    return new SeamGiftClientBuilder();
  }

  /// <summary>
  /// Claims a gift by key with a GET request. pathParams and queryParams must not be null, since
  /// their members are read directly. For example, key "abc" with queryParams {"lang":"en"} gives
  /// "/gift/v1/claim/abc?lang=en".
  /// </summary>
  public void claimGift(SDK.gift.Path.ClaimGiftPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, System.Action<SDK.gift.Result.ClaimGiftResult> callback = null) {
    string pathString = "/gift/v1/claim/{key}";
    // A null key logs an error and returns here. No request is sent and callback is never invoked,
    // so a caller waiting on it gets nothing.
    if (pathParams.key == null) {
      Debug.LogError("claimGift response failed: key request path param is required");
      return;
    }
    pathString = pathString.Replace("{key}", pathParams.key);
    string queryString = "";
    List<string> queryStrings = new List<string>();
    // Key and value are each escaped with Uri.EscapeDataString, so {"a b":"x&y"} becomes
    // "a%20b=x%26y". A null value makes EscapeDataString throw. Pairs follow the dictionary's
    // enumeration order.
    foreach(var queryParam in queryParams) {
      queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(queryParam.Key), Uri.EscapeDataString(queryParam.Value)));
    }
    // The "?" is added only when at least one pair exists, so an empty dictionary leaves the path
    // without a query string.
    if(queryStrings.Count > 0) {
      queryString = "?" + String.Join("&", queryStrings.ToArray());
    }
    // claimGift is the only operation here that passes sessionToken to SeamRequest.
    SeamMonobehavior.RunCoroutine(SeamRequest.@get(seamClient, pathString + queryString, sessionToken, 2, (SeamResponse seamResponse) => {
      var result = new SDK.gift.Result.ClaimGiftResult();
      // SeamResponse is attached before the status check, so a failed result still exposes the raw
      // code and JSON.
      result.SeamResponse = seamResponse;
      var responseCode = seamResponse.ResponseCode;
      // Only 200 deserializes the body. Any other code leaves GiftV1Claimed null, logs the code
      // and body, and still invokes callback, so callers must check for null or for the response
      // code.
      if(responseCode == SeamHttpStatusCodes.Ok) {
        result.GiftV1Claimed = JsonHelpers.AutoDeserialize<SDK.gift.Model.GiftV1Claimed>(seamResponse.Json);
        if(callback != null) { callback(result); }
        return;
      }
      Debug.LogError("claimGift response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
      if(callback != null) { callback(result); }
      return;
    }));
  }

  /// <summary>
  /// Forwards a new empty dictionary, so the URL carries no query string. sessionToken is still
  /// passed through.
  /// </summary>
  public void claimGift(SDK.gift.Path.ClaimGiftPathObject pathParams, string sessionToken, System.Action<SDK.gift.Result.ClaimGiftResult> callback = null) {
    claimGift(pathParams, sessionToken, new Dictionary<string, string>() , callback);
  }

  /// <summary>
  /// POSTs giftV1Model, serialized to JSON, with content type application/json. There are no path
  /// parameters, so no validation step can skip the request.
  /// </summary>
  public void createGift(SDK.gift.Model.GiftV1Model giftV1Model, Dictionary<string, string> queryParams, System.Action<SDK.gift.Result.CreateGiftResult> callback = null) {
    string pathString = "/gift/v1/create";
    string queryString = "";
    List<string> queryStrings = new List<string>();
    foreach(var queryParam in queryParams) {
      queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(queryParam.Key), Uri.EscapeDataString(queryParam.Value)));
    }
    if(queryStrings.Count > 0) {
      queryString = "?" + String.Join("&", queryStrings.ToArray());
    }
    SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, pathString + queryString, JsonHelpers.Serialize(giftV1Model).ToString(), "application/json", 3, (SeamResponse seamResponse) => {
      var result = new SDK.gift.Result.CreateGiftResult();
      result.SeamResponse = seamResponse;
      var responseCode = seamResponse.ResponseCode;
      // Success here is the literal 201, not SeamHttpStatusCodes.Ok. A 200 reply is logged as a
      // failure and leaves GiftV1Model null.
      if(responseCode == 201) {
        result.GiftV1Model = JsonHelpers.AutoDeserialize<SDK.gift.Model.GiftV1Model>(seamResponse.Json);
        if(callback != null) { callback(result); }
        return;
      }
      Debug.LogError("createGift response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
      if(callback != null) { callback(result); }
      return;
    }));
  }

  public void createGift(SDK.gift.Model.GiftV1Model giftV1Model, System.Action<SDK.gift.Result.CreateGiftResult> callback = null) {
    createGift(giftV1Model, new Dictionary<string, string>() , callback);
  }

  /// <summary>
  /// Fetches one gift by id with a GET request. Unlike claimGift, it sends no session token.
  /// </summary>
  public void readGift(SDK.gift.Path.ReadGiftPathObject pathParams, Dictionary<string, string> queryParams, System.Action<SDK.gift.Result.ReadGiftResult> callback = null) {
    string pathString = "/gift/v1/retrieve/{id}";
    // A null id logs an error and returns without a request or callback, the same as claimGift's
    // key check.
    if (pathParams.id == null) {
      Debug.LogError("readGift response failed: id request path param is required");
      return;
    }
    pathString = pathString.Replace("{id}", pathParams.id);
    string queryString = "";
    List<string> queryStrings = new List<string>();
    foreach(var queryParam in queryParams) {
      queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(queryParam.Key), Uri.EscapeDataString(queryParam.Value)));
    }
    if(queryStrings.Count > 0) {
      queryString = "?" + String.Join("&", queryStrings.ToArray());
    }
    SeamMonobehavior.RunCoroutine(SeamRequest.@get(seamClient, pathString + queryString, 3, (SeamResponse seamResponse) => {
      var result = new SDK.gift.Result.ReadGiftResult();
      result.SeamResponse = seamResponse;
      var responseCode = seamResponse.ResponseCode;
      if(responseCode == SeamHttpStatusCodes.Ok) {
        result.GiftV1Model = JsonHelpers.AutoDeserialize<SDK.gift.Model.GiftV1Model>(seamResponse.Json);
        if(callback != null) { callback(result); }
        return;
      }
      Debug.LogError("readGift response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
      if(callback != null) { callback(result); }
      return;
    }));
  }

  public void readGift(SDK.gift.Path.ReadGiftPathObject pathParams, System.Action<SDK.gift.Result.ReadGiftResult> callback = null) {
    readGift(pathParams, new Dictionary<string, string>() , callback);
  }

  /// <summary>
  /// PUTs giftV1Model as JSON to the update path. Only pathParams.id chooses the target; the
  /// model's own _id is not read here.
  /// </summary>
  public void updateGift(SDK.gift.Model.GiftV1Model giftV1Model, SDK.gift.Path.UpdateGiftPathObject pathParams, Dictionary<string, string> queryParams, System.Action<SDK.gift.Result.UpdateGiftResult> callback = null) {
    string pathString = "/gift/v1/update/{id}";
    if (pathParams.id == null) {
      Debug.LogError("updateGift response failed: id request path param is required");
      return;
    }
    pathString = pathString.Replace("{id}", pathParams.id);
    string queryString = "";
    List<string> queryStrings = new List<string>();
    foreach(var queryParam in queryParams) {
      queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(queryParam.Key), Uri.EscapeDataString(queryParam.Value)));
    }
    if(queryStrings.Count > 0) {
      queryString = "?" + String.Join("&", queryStrings.ToArray());
    }
    SeamMonobehavior.RunCoroutine(SeamRequest.put(seamClient, pathString + queryString, JsonHelpers.Serialize(giftV1Model).ToString(), "application/json", 3, (SeamResponse seamResponse) => {
      var result = new SDK.gift.Result.UpdateGiftResult();
      result.SeamResponse = seamResponse;
      var responseCode = seamResponse.ResponseCode;
      // On 200 the reply body is deserialized into a new GiftV1Model on the result. Otherwise that
      // field stays null and the error is logged.
      if(responseCode == SeamHttpStatusCodes.Ok) {
        result.GiftV1Model = JsonHelpers.AutoDeserialize<SDK.gift.Model.GiftV1Model>(seamResponse.Json);
        if(callback != null) { callback(result); }
        return;
      }
      Debug.LogError("updateGift response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
      if(callback != null) { callback(result); }
      return;
    }));
  }

  public void updateGift(SDK.gift.Model.GiftV1Model giftV1Model, SDK.gift.Path.UpdateGiftPathObject pathParams, System.Action<SDK.gift.Result.UpdateGiftResult> callback = null) {
    updateGift(giftV1Model, pathParams, new Dictionary<string, string>() , callback);
  }

  /// <summary>
  /// Deletes a gift by id with a DELETE request. No status code is checked and nothing is logged,
  /// so callback also receives a DeleteGiftResult for failed requests. Use
  /// result.SeamResponse.ResponseCode to tell the cases apart.
  /// </summary>
  public void deleteGift(SDK.gift.Path.DeleteGiftPathObject pathParams, Dictionary<string, string> queryParams, System.Action<SDK.gift.Result.DeleteGiftResult> callback = null) {
    string pathString = "/gift/v1/delete/{id}";
    if (pathParams.id == null) {
      Debug.LogError("deleteGift response failed: id request path param is required");
      return;
    }
    pathString = pathString.Replace("{id}", pathParams.id);
    string queryString = "";
    List<string> queryStrings = new List<string>();
    foreach(var queryParam in queryParams) {
      queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(queryParam.Key), Uri.EscapeDataString(queryParam.Value)));
    }
    if(queryStrings.Count > 0) {
      queryString = "?" + String.Join("&", queryStrings.ToArray());
    }
    SeamMonobehavior.RunCoroutine(SeamRequest.delete(seamClient, pathString + queryString, 3, (SeamResponse seamResponse) => {
      var result = new SDK.gift.Result.DeleteGiftResult();
      result.SeamResponse = seamResponse;
      var responseCode = seamResponse.ResponseCode;
      // Runs for any response code, which is unlike the read-style methods.
      if(callback != null) { callback(result); }
      return;
    }));
  }

  public void deleteGift(SDK.gift.Path.DeleteGiftPathObject pathParams, System.Action<SDK.gift.Result.DeleteGiftResult> callback = null) {
    deleteGift(pathParams, new Dictionary<string, string>() , callback);
  }

  /// <summary>
  /// searchGifts has only a queryParams overload, because limit and skip must be keys in that
  /// dictionary. Their values are sent as given, so {"limit":"10","skip":"0"} yields
  /// "?limit=10&amp;skip=0", with pair order following the dictionary.
  /// </summary>
  public void searchGifts(Dictionary<string, string> queryParams, System.Action<SDK.gift.Result.SearchGiftsResult> callback = null) {
    string pathString = "/gift/v1/search";
    string queryString = "";
    List<string> queryStrings = new List<string>();
    // limit is checked before skip, so when both are missing only the limit error is logged. If
    // either is missing, no request is sent and callback is never invoked.
    if (!queryParams.ContainsKey("limit")) {
      Debug.LogError("searchGifts response failed: limit request querystring param is required");
      return;
    }
    if (!queryParams.ContainsKey("skip")) {
      Debug.LogError("searchGifts response failed: skip request querystring param is required");
      return;
    }
    foreach(var queryParam in queryParams) {
      queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(queryParam.Key), Uri.EscapeDataString(queryParam.Value)));
    }
    // Always true here, because limit and skip are known to be present.
    if(queryStrings.Count > 0) {
      queryString = "?" + String.Join("&", queryStrings.ToArray());
    }
    SeamMonobehavior.RunCoroutine(SeamRequest.@get(seamClient, pathString + queryString, 3, (SeamResponse seamResponse) => {
      var result = new SDK.gift.Result.SearchGiftsResult();
      result.SeamResponse = seamResponse;
      var responseCode = seamResponse.ResponseCode;
      // On 200 the page is deserialized into GiftV1SearchModel, whose paging figures are doubles.
      // On any other code it stays null.
      if(responseCode == SeamHttpStatusCodes.Ok) {
        result.GiftV1SearchModel = JsonHelpers.AutoDeserialize<SDK.gift.Model.GiftV1SearchModel>(seamResponse.Json);
        if(callback != null) { callback(result); }
        return;
      }
      Debug.LogError("searchGifts response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
      if(callback != null) { callback(result); }
      return;
    }));
  }

  /// <summary>
  /// Sends a DELETE to the cleanup path with only query parameters. As in deleteGift, callback
  /// fires for any response code and nothing is logged.
  /// </summary>
  public void cleanUpTests(Dictionary<string, string> queryParams, System.Action<SDK.gift.Result.CleanUpTestsResult> callback = null) {
    string pathString = "/gift/v1/cleanup";
    string queryString = "";
    List<string> queryStrings = new List<string>();
    foreach(var queryParam in queryParams) {
      queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(queryParam.Key), Uri.EscapeDataString(queryParam.Value)));
    }
    if(queryStrings.Count > 0) {
      queryString = "?" + String.Join("&", queryStrings.ToArray());
    }
    SeamMonobehavior.RunCoroutine(SeamRequest.delete(seamClient, pathString + queryString, 3, (SeamResponse seamResponse) => {
      var result = new SDK.gift.Result.CleanUpTestsResult();
      result.SeamResponse = seamResponse;
      var responseCode = seamResponse.ResponseCode;
      if(callback != null) { callback(result); }
      return;
    }));
  }

  public void cleanUpTests(System.Action<SDK.gift.Result.CleanUpTestsResult> callback = null) {
    cleanUpTests(new Dictionary<string, string>() , callback);
  }

  /// <summary>
  /// Sends a DELETE to a path with two placeholders, which are filled key first and userId second.
  /// </summary>
  public void cleanAssignTest(SDK.gift.Path.CleanAssignTestPathObject pathParams, Dictionary<string, string> queryParams, System.Action<SDK.gift.Result.CleanAssignTestResult> callback = null) {
    string pathString = "/gift/v1/clean/{key}/{userId}";
    if (pathParams.key == null) {
      Debug.LogError("cleanAssignTest response failed: key request path param is required");
      return;
    }
    pathString = pathString.Replace("{key}", pathParams.key);
    // userId is checked only after key has been substituted. A null userId returns without a
    // request or callback, the same as a null key.
    if (pathParams.userId == null) {
      Debug.LogError("cleanAssignTest response failed: userId request path param is required");
      return;
    }
    pathString = pathString.Replace("{userId}", pathParams.userId);
    string queryString = "";
    List<string> queryStrings = new List<string>();
    foreach(var queryParam in queryParams) {
      queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(queryParam.Key), Uri.EscapeDataString(queryParam.Value)));
    }
    if(queryStrings.Count > 0) {
      queryString = "?" + String.Join("&", queryStrings.ToArray());
    }
    SeamMonobehavior.RunCoroutine(SeamRequest.delete(seamClient, pathString + queryString, 3, (SeamResponse seamResponse) => {
      var result = new SDK.gift.Result.CleanAssignTestResult();
      result.SeamResponse = seamResponse;
      var responseCode = seamResponse.ResponseCode;
      // Invoked whatever the response code, with only SeamResponse set on the result.
      if(callback != null) { callback(result); }
      return;
    }));
  }

  /// <summary>
  /// Forwards an empty query dictionary, so the URL is just the filled path.
  /// </summary>
  public void cleanAssignTest(SDK.gift.Path.CleanAssignTestPathObject pathParams, System.Action<SDK.gift.Result.CleanAssignTestResult> callback = null) {
    cleanAssignTest(pathParams, new Dictionary<string, string>() , callback);
  }
}
}
