/*
 * Wraps the bonus service's HTTP endpoints (bonus configurations, multi-option and simple-option
 * bonuses, and scratchers) behind callback-style methods that share one SeamClient. Each full
 * method follows the same path: check the required path parameters, substitute them into a URL
 * template, append a query string built from an escaped dictionary, and hand a SeamRequest call to
 * SeamMonobehavior.RunCoroutine. The response lambda wraps the raw SeamResponse in an
 * endpoint-specific result object, deserializes a model only when the expected status arrives, and
 * then invokes the caller's callback. Each overload without a queryParams argument forwards to its
 * full method with an empty dictionary, so both forms build the same URL apart from the query
 * string.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;
using Seam.SDK.Core;
using Seam.SDK.Utils;
using Seam.SDK.Utils.Json;
using Seam.SDK.bonus.Path;
using Seam.SDK.bonus.Result;
using Seam.SDK.bonus.Model;

namespace Seam.SDK.bonus {
    /// <summary>
    /// Holds no state besides the SeamClient reference, so every call is independent and all of
    /// them go through the same client instance.
    /// </summary>
    public class SeamBonusClient : SeamBonus {
        /// <summary>
        /// The client is handed to every SeamRequest call and is also the target of
        /// OperateAsMaster, so a change made through one reaches the other.
        /// </summary>
        Core.SeamClient seamClient;
        /// <summary>
        /// The reference is stored without a null check; a null client makes the OperateAsMaster
        /// setter throw when it dereferences the field.
        /// </summary>
        public SeamBonusClient(Core.SeamClient seamClient) {
            this.seamClient = seamClient;
        }
        
        /// <summary>
        /// Write-only pass-through: the value is stored on the shared SeamClient, so it applies to
        /// every later request from this wrapper and from anything else holding the same client.
        /// </summary>
        public bool OperateAsMaster {
            set {
                seamClient.OperateAsMaster = value;
            }
        }
        
        /// <summary>
        /// Each call returns a new builder, so separate builders share no configuration.
        /// </summary>
        public static SeamBonusClientBuilder Builder() {
            return new SeamBonusClientBuilder();
        }
        
        
        
        /// <summary>
        /// Create a configuration for defaultUserBonus
        /// </summary>
        public void createBonusConfig(BonusV1BonusConfig bonusV1BonusConfig, Dictionary<String, String> queryParams, Action<CreateBonusConfigResult> callback=null) {
            
            // The template ends in a slash and the query string is appended directly after it, so
            // {"a":"1"} yields "/bonus/v1/config/?a=1".
            String URL_PATH = "/bonus/v1/config/";
            
            String query_args = "";
            
            // Each entry becomes one key=value pair with both halves escaped by
            // Uri.EscapeDataString, so key "a b" and value "x&y" give "a%20b=x%26y" and an
            // ampersand inside a value cannot split a pair. queryParams must not be null, because
            // foreach over null throws; the short overload passes an empty dictionary for this
            // reason. A null value makes EscapeDataString throw ArgumentNullException.
            List<String> query_args_parts = new List<string> {};
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            // With no entries query_args stays empty and no "?" is added. With {"a":"1","b":"2"}
            // the result is "?a=1&b=2", in the dictionary's enumeration order.
            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // The config is serialized while the arguments are evaluated, before the coroutine
            // starts, so later edits to bonusV1BonusConfig do not change the body that is sent.
            // The 3 is passed to SeamRequest.post unchanged. The method returns nothing, and the
            // outcome reaches the caller only through the callback.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.post(seamClient, URL_PATH + query_args, JsonHelpers.Serialize(bonusV1BonusConfig).ToString(), "application/json", 3, (seamResponse) => {
                    // A new result is built for every response, and SeamResponse is attached
                    // before the status check so both branches hand the caller the raw code and
                    // body.
                    CreateBonusConfigResult result = new CreateBonusConfigResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // Only 201 (HTTP Created) counts as success here. Any other code, 200
                    // included, takes the failure branch and leaves result.BonusV1BonusConfig
                    // unset.
                    if(response_code == 201){
                        result.BonusV1BonusConfig = JsonHelpers.AutoDeserialize<BonusV1BonusConfig>(seamResponse.Json);	
                        if(callback != null) {
                        callback(result);
                    }
                        
                    } else {
                        // On failure the code and raw body are logged and the callback still runs.
                        // Callers must check the model field or result.SeamResponse.ResponseCode
                        // before using the result.
                        Debug.LogError("createBonusConfig response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if(callback != null) {
                        callback(result);
                    }
                        return;
                        
                    }
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Create a configuration for defaultUserBonus
        /// </summary>
        public void createBonusConfig(BonusV1BonusConfig bonusV1BonusConfig, Action<CreateBonusConfigResult> callback=null) {
            
            
            // The empty dictionary makes the query loop add nothing, so the request goes to the
            // bare path "/bonus/v1/config/".
            createBonusConfig(bonusV1BonusConfig , new Dictionary<String, String>() , callback );
            return;
        }


        /// <summary>
        /// Reads a Bonus Configuration by its id
        /// </summary>
        public void readBonusConfig(ReadBonusConfigPathObject pathParams, Dictionary<String, String> queryParams, Action<ReadBonusConfigResult> callback=null) {
            
            // The same template serves read, update and delete; only the HTTP verb picks the
            // operation.
            String URL_PATH = "/bonus/v1/config/{id}";
            
            // A null id is logged and the method returns before any request is queued, so the
            // callback is never invoked. An empty string passes this check.
            if(pathParams.id == null) {
                Debug.LogError("readBonusConfig response failed: id request path param is required");
                return;
            }
            // The id is inserted as given, without the escaping applied to query values. For
            // example, id "42" gives "/bonus/v1/config/42", while an empty id gives
            // "/bonus/v1/config/", the create path, sent as a GET.
            URL_PATH = URL_PATH.Replace("{id}", pathParams.id);
            
            
            String query_args = "";
            
            // Builds the query string exactly as in createBonusConfig; any keys are accepted, and
            // none are required.
            List<String> query_args_parts = new List<string> {};
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // GET without a body; the outcome is delivered only through the lambda below.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.get(seamClient, URL_PATH + query_args, 3, (seamResponse) => {
                    // The result keeps the raw response, so a caller can read the status even when
                    // no model is parsed.
                    ReadBonusConfigResult result = new ReadBonusConfigResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // Success is the Ok status constant, not 201 as in the create call; only then
                    // is the body parsed into BonusV1BonusConfig.
                    if(response_code == SeamHttpStatusCodes.Ok){
                        result.BonusV1BonusConfig = JsonHelpers.AutoDeserialize<BonusV1BonusConfig>(seamResponse.Json);	
                        if(callback != null) {
                        callback(result);
                    }
                        
                    } else {
                        // On any other status, including a not-found reply, the callback receives
                        // a result whose model field is still unset.
                        Debug.LogError("readBonusConfig response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if(callback != null) {
                        callback(result);
                    }
                        return;
                        
                    }
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Reads a Bonus Configuration by its id
        /// </summary>
        public void readBonusConfig(ReadBonusConfigPathObject pathParams, Action<ReadBonusConfigResult> callback=null) {
            
            
            // Forwards with an empty query dictionary; the null-id check in the full method still
            // applies.
            readBonusConfig(pathParams , new Dictionary<String, String>() , callback );
            return;
        }


        /// <summary>
        /// Obtains a Bonus Configuration by its key
        /// </summary>
        public void getBonusConfigByKey(GetBonusConfigByKeyPathObject pathParams, Dictionary<String, String> queryParams, Action<GetBonusConfigByKeyResult> callback=null) {
            
            // Lookup by key uses the "configuration" segment rather than "config", so key lookups
            // and id lookups go to different routes.
            String URL_PATH = "/bonus/v1/configuration/{key}";
            
            // A null key stops the call before any request is made, and the callback is not
            // invoked; an empty key passes.
            if(pathParams.key == null) {
                Debug.LogError("getBonusConfigByKey response failed: key request path param is required");
                return;
            }
            // Key "welcome" gives "/bonus/v1/configuration/welcome"; the key is substituted
            // without escaping.
            URL_PATH = URL_PATH.Replace("{key}", pathParams.key);
            
            
            String query_args = "";
            
            // The same escaped key=value pairs as the other methods; optional here.
            List<String> query_args_parts = new List<string> {};
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // This is the only request in the class that passes 1 in place of the 3 or 2 used
            // elsewhere; the value goes unchanged to SeamRequest.get.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.get(seamClient, URL_PATH + query_args, 1, (seamResponse) => {
                    // A fresh result per response; it never carries data from an earlier call.
                    GetBonusConfigByKeyResult result = new GetBonusConfigByKeyResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // Only the Ok status fills BonusV1BonusConfig; every other code leaves it at
                    // its default.
                    if(response_code == SeamHttpStatusCodes.Ok){
                        result.BonusV1BonusConfig = JsonHelpers.AutoDeserialize<BonusV1BonusConfig>(seamResponse.Json);	
                        if(callback != null) {
                        callback(result);
                    }
                        
                    } else {
                        // Failure still reaches the callback, after the code and body are logged.
                        Debug.LogError("getBonusConfigByKey response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if(callback != null) {
                        callback(result);
                    }
                        return;
                        
                    }
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Obtains a Bonus Configuration by its key
        /// </summary>
        public void getBonusConfigByKey(GetBonusConfigByKeyPathObject pathParams, Action<GetBonusConfigByKeyResult> callback=null) {
            
            
            // An empty dictionary keeps the URL free of a query string.
            getBonusConfigByKey(pathParams , new Dictionary<String, String>() , callback );
            return;
        }


        /// <summary>
        /// Update the default configuration of a Bonus Configuration
        /// </summary>
        public void updateBonusConfig(BonusV1BonusConfig bonusV1BonusConfig, UpdateBonusConfigPathObject pathParams, Dictionary<String, String> queryParams, Action<UpdateBonusConfigResult> callback=null) {
            
            // Shares its template with readBonusConfig and deleteBonusConfig; this call sends a
            // PUT.
            String URL_PATH = "/bonus/v1/config/{id}";
            
            // The id check runs before the body is serialized, so a null id returns without
            // serializing the config or calling the callback.
            if(pathParams.id == null) {
                Debug.LogError("updateBonusConfig response failed: id request path param is required");
                return;
            }
            // Id "42" gives "/bonus/v1/config/42", inserted without escaping.
            URL_PATH = URL_PATH.Replace("{id}", pathParams.id);
            
            
            String query_args = "";
            
            // The query pairs are escaped, and their order follows the dictionary's enumeration.
            List<String> query_args_parts = new List<string> {};
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // PUT with the config serialized at call time as JSON; the 3 is passed through
            // unchanged.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.put(seamClient, URL_PATH + query_args, JsonHelpers.Serialize(bonusV1BonusConfig).ToString(), "application/json", 3, (seamResponse) => {
                    // SeamResponse is attached first so the failure path still exposes the status
                    // and body.
                    UpdateBonusConfigResult result = new UpdateBonusConfigResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // An update counts as successful on the Ok status, unlike the two create
                    // calls, which need 201.
                    if(response_code == SeamHttpStatusCodes.Ok){
                        result.BonusV1BonusConfig = JsonHelpers.AutoDeserialize<BonusV1BonusConfig>(seamResponse.Json);	
                        if(callback != null) {
                        callback(result);
                    }
                        
                    } else {
                        // Logs and still calls back; the caller must test the model field or the
                        // status code.
                        Debug.LogError("updateBonusConfig response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if(callback != null) {
                        callback(result);
                    }
                        return;
                        
                    }
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Update the default configuration of a Bonus Configuration
        /// </summary>
        public void updateBonusConfig(BonusV1BonusConfig bonusV1BonusConfig, UpdateBonusConfigPathObject pathParams, Action<UpdateBonusConfigResult> callback=null) {
            
            
            // The argument order (body, path object, query, callback) matches the full overload.
            updateBonusConfig(bonusV1BonusConfig, pathParams , new Dictionary<String, String>() , callback );
            return;
        }


        /// <summary>
        /// Search for a specific Bonus Configuration
        /// </summary>
        public void searchBonusConfig(Dictionary<String, String> queryParams, Action<SearchBonusConfigResult> callback=null) {
            
            // A fixed path with no placeholders; the search criteria travel only in the query
            // string.
            String URL_PATH = "/bonus/v1/config/search";
            
            
            String query_args = "";
            
            List<String> query_args_parts = new List<string> {};
            // The required keys are checked by presence only, so a "limit" of "" passes. Both
            // checks run before the loop, and a missing key queues no request and never calls the
            // callback. This method has no short overload, since the query is mandatory.
            if(!queryParams.ContainsKey("limit")) {
                Debug.LogError("searchBonusConfig response failed: limit request querystring param is required");
                return;
            }
            // "skip" is checked after "limit", so when both are missing only the limit error is
            // logged.
            if(!queryParams.ContainsKey("skip")) {
                Debug.LogError("searchBonusConfig response failed: skip request querystring param is required");
                return;
            }
            // With {"limit":"10","skip":"0"} this adds "limit=10" and "skip=0". Any extra keys are
            // sent as well.
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            // Once both checks pass, the list has at least two parts, so the "?" is always added
            // here.
            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // GET with the 3 passed through; no session token is sent.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.get(seamClient, URL_PATH + query_args, 3, (seamResponse) => {
                    // The search result has its own type, whose model field is
                    // BonusV1BonusConfigSearch instead of a single config.
                    SearchBonusConfigResult result = new SearchBonusConfigResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // The body is parsed as a search result only on the Ok status.
                    if(response_code == SeamHttpStatusCodes.Ok){
                        result.BonusV1BonusConfigSearch = JsonHelpers.AutoDeserialize<BonusV1BonusConfigSearch>(seamResponse.Json);	
                        if(callback != null) {
                        callback(result);
                    }
                        
                    } else {
                        // Failure still calls back, leaving BonusV1BonusConfigSearch unset.
                        Debug.LogError("searchBonusConfig response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if(callback != null) {
                        callback(result);
                    }
                        return;
                        
                    }
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Delete a Bonus Configuration
        /// </summary>
        public void deleteBonusConfig(DeleteBonusConfigPathObject pathParams, Dictionary<String, String> queryParams, Action<DeleteBonusConfigResult> callback=null) {
            
            // The same template as read and update, sent as a DELETE.
            String URL_PATH = "/bonus/v1/config/{id}";
            
            // A null id returns before any request, and the callback is not invoked.
            if(pathParams.id == null) {
                Debug.LogError("deleteBonusConfig response failed: id request path param is required");
                return;
            }
            // Id "42" gives "/bonus/v1/config/42".
            URL_PATH = URL_PATH.Replace("{id}", pathParams.id);
            
            
            String query_args = "";
            
            // Optional query pairs, escaped the same way as in the other methods.
            List<String> query_args_parts = new List<string> {};
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // DELETE without a body; the 3 is passed through.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.delete(seamClient, URL_PATH + query_args, 3, (seamResponse) => {
                    // The only content of this result is SeamResponse; no model is deserialized
                    // for deletes.
                    DeleteBonusConfigResult result = new DeleteBonusConfigResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // The callback runs for every status, and nothing is logged. The caller must
                    // read result.SeamResponse.ResponseCode to tell a successful delete from a
                    // failed one.
                    if(callback != null) {
                        callback(result);
                    }
                    
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Delete a Bonus Configuration
        /// </summary>
        public void deleteBonusConfig(DeleteBonusConfigPathObject pathParams, Action<DeleteBonusConfigResult> callback=null) {
            
            
            // Forwards with an empty dictionary, so the URL ends at the id.
            deleteBonusConfig(pathParams , new Dictionary<String, String>() , callback );
            return;
        }


        /// <summary>
        /// Calls authenticated by sessionToken use the SeamRequest overloads that take a token and
        /// pass 2 instead of 3. The token is passed along as given, without a check here.
        /// </summary>
        public void getMultiBonusData(GetMultiBonusDataPathObject pathParams, String sessionToken, Dictionary<String, String> queryParams, Action<GetMultiBonusDataResult> callback=null) {
            
            // The type is the only path variable; the user is not in the URL, and the session
            // token is sent with the request instead.
            String URL_PATH = "/bonus/v1/multioptional/{type}";
            
            // A null type stops the call, and the callback never runs.
            if(pathParams.type == null) {
                Debug.LogError("getMultiBonusData response failed: type request path param is required");
                return;
            }
            // Type "daily" gives "/bonus/v1/multioptional/daily"; the value is not escaped.
            URL_PATH = URL_PATH.Replace("{type}", pathParams.type);
            
            
            String query_args = "";
            
            // Optional, escaped query pairs; an empty dictionary adds nothing.
            List<String> query_args_parts = new List<string> {};
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // GET through the token-taking overload, with sessionToken placed before the 2.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.get(seamClient, URL_PATH + query_args, sessionToken, 2, (seamResponse) => {
                    // The result always carries the raw response; the model is added only on
                    // success.
                    GetMultiBonusDataResult result = new GetMultiBonusDataResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // Only the Ok status fills BonusV1MultiBonus.
                    if(response_code == SeamHttpStatusCodes.Ok){
                        result.BonusV1MultiBonus = JsonHelpers.AutoDeserialize<BonusV1MultiBonus>(seamResponse.Json);	
                        if(callback != null) {
                        callback(result);
                    }
                        
                    } else {
                        // Any other status is logged, and the callback gets a result with
                        // BonusV1MultiBonus unset.
                        Debug.LogError("getMultiBonusData response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if(callback != null) {
                        callback(result);
                    }
                        return;
                        
                    }
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Keeps sessionToken as the second argument and supplies an empty query dictionary.
        /// </summary>
        public void getMultiBonusData(GetMultiBonusDataPathObject pathParams, String sessionToken, Action<GetMultiBonusDataResult> callback=null) {
            
            
            getMultiBonusData(pathParams, sessionToken , new Dictionary<String, String>() , callback );
            return;
        }


        public void postMultiBonusClaim(PostMultiBonusClaimPathObject pathParams, String sessionToken, Dictionary<String, String> queryParams, Action<PostMultiBonusClaimResult> callback=null) {
            
            // Two placeholders, filled one after the other below.
            String URL_PATH = "/bonus/v1/multioptional/claim/{type}/{prize}";
            
            // Type is checked first, so when both values are null only the type error is logged.
            // Either failure returns before a request, and the callback is not called.
            if(pathParams.type == null) {
                Debug.LogError("postMultiBonusClaim response failed: type request path param is required");
                return;
            }
            URL_PATH = URL_PATH.Replace("{type}", pathParams.type);
            
            // This check runs after {type} has been substituted, so a null prize discards the
            // partly built path.
            if(pathParams.prize == null) {
                Debug.LogError("postMultiBonusClaim response failed: prize request path param is required");
                return;
            }
            // Type "daily" and prize "gold" give "/bonus/v1/multioptional/claim/daily/gold".
            URL_PATH = URL_PATH.Replace("{prize}", pathParams.prize);
            
            
            String query_args = "";
            
            // Any query pairs are appended after the prize segment.
            List<String> query_args_parts = new List<string> {};
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // POST with a null body and an empty content type; the claim is expressed entirely by
            // the URL and the session token.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.post(seamClient, URL_PATH + query_args, null, "", sessionToken, 2, (seamResponse) => {
                    // A new result per response, with the raw response attached before the status
                    // is checked.
                    PostMultiBonusClaimResult result = new PostMultiBonusClaimResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // Only the Ok status parses the body into BonusV1MultiBonusClaim.
                    if(response_code == SeamHttpStatusCodes.Ok){
                        result.BonusV1MultiBonusClaim = JsonHelpers.AutoDeserialize<BonusV1MultiBonusClaim>(seamResponse.Json);	
                        if(callback != null) {
                        callback(result);
                    }
                        
                    } else {
                        // Failure still calls back, with BonusV1MultiBonusClaim unset.
                        Debug.LogError("postMultiBonusClaim response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if(callback != null) {
                        callback(result);
                    }
                        return;
                        
                    }
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Forwards with an empty query dictionary and the same token.
        /// </summary>
        public void postMultiBonusClaim(PostMultiBonusClaimPathObject pathParams, String sessionToken, Action<PostMultiBonusClaimResult> callback=null) {
            
            
            postMultiBonusClaim(pathParams, sessionToken , new Dictionary<String, String>() , callback );
            return;
        }


        /// <summary>
        /// Add or increment a awardable Bonus for a user
        /// </summary>
        public void updateUserMultiBonus(BonusV1UpdatableBonus bonusV1UpdatableBonus, UpdateUserMultiBonusPathObject pathParams, Dictionary<String, String> queryParams, Action<UpdateUserMultiBonusResult> callback=null) {
            
            // The same template as deleteMultiBonus; this method sends a PUT with a body.
            String URL_PATH = "/bonus/v1/multioptional/{type}/{userId}";
            
            // Type is checked before userId. Either null returns silently as far as the callback
            // is concerned and only logs.
            if(pathParams.type == null) {
                Debug.LogError("updateUserMultiBonus response failed: type request path param is required");
                return;
            }
            URL_PATH = URL_PATH.Replace("{type}", pathParams.type);
            
            // The userId check runs after {type} is already substituted.
            if(pathParams.userId == null) {
                Debug.LogError("updateUserMultiBonus response failed: userId request path param is required");
                return;
            }
            // Type "daily" and userId "u1" give "/bonus/v1/multioptional/daily/u1".
            URL_PATH = URL_PATH.Replace("{userId}", pathParams.userId);
            
            
            String query_args = "";
            
            // Optional, escaped query pairs.
            List<String> query_args_parts = new List<string> {};
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // The body is BonusV1UpdatableBonus, serialized at call time. No session token is
            // sent, and the 3 is passed through.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.put(seamClient, URL_PATH + query_args, JsonHelpers.Serialize(bonusV1UpdatableBonus).ToString(), "application/json", 3, (seamResponse) => {
                    // The result holds only SeamResponse; the reply body is not deserialized.
                    UpdateUserMultiBonusResult result = new UpdateUserMultiBonusResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // The callback fires for every status without logging, so success must be
                    // judged from result.SeamResponse.ResponseCode.
                    if(callback != null) {
                        callback(result);
                    }
                    
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Add or increment a awardable Bonus for a user
        /// </summary>
        public void updateUserMultiBonus(BonusV1UpdatableBonus bonusV1UpdatableBonus, UpdateUserMultiBonusPathObject pathParams, Action<UpdateUserMultiBonusResult> callback=null) {
            
            
            // Forwards with an empty dictionary; the type and userId checks still apply.
            updateUserMultiBonus(bonusV1UpdatableBonus, pathParams , new Dictionary<String, String>() , callback );
            return;
        }


        /// <summary>
        /// Delete an accumulative Bonus aggregates for a user
        /// </summary>
        public void deleteMultiBonus(DeleteMultiBonusPathObject pathParams, Dictionary<String, String> queryParams, Action<DeleteMultiBonusResult> callback=null) {
            
            // Shares its template with updateUserMultiBonus; here it is sent as a DELETE.
            String URL_PATH = "/bonus/v1/multioptional/{type}/{userId}";
            
            // A null type ends the call before any request, and the callback never runs.
            if(pathParams.type == null) {
                Debug.LogError("deleteMultiBonus response failed: type request path param is required");
                return;
            }
            URL_PATH = URL_PATH.Replace("{type}", pathParams.type);
            
            // A null userId likewise ends the call, after {type} has been filled in.
            if(pathParams.userId == null) {
                Debug.LogError("deleteMultiBonus response failed: userId request path param is required");
                return;
            }
            // Type "daily" and userId "u1" give "/bonus/v1/multioptional/daily/u1".
            URL_PATH = URL_PATH.Replace("{userId}", pathParams.userId);
            
            
            String query_args = "";
            
            // The query pairs are escaped and joined with "&".
            List<String> query_args_parts = new List<string> {};
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // DELETE without a body or session token.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.delete(seamClient, URL_PATH + query_args, 3, (seamResponse) => {
                    // Only the raw response is stored on this result.
                    DeleteMultiBonusResult result = new DeleteMultiBonusResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // Called regardless of status, with no error log; check
                    // result.SeamResponse.ResponseCode.
                    if(callback != null) {
                        callback(result);
                    }
                    
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Delete an accumulative Bonus aggregates for a user
        /// </summary>
        public void deleteMultiBonus(DeleteMultiBonusPathObject pathParams, Action<DeleteMultiBonusResult> callback=null) {
            
            
            // Forwards with an empty dictionary.
            deleteMultiBonus(pathParams , new Dictionary<String, String>() , callback );
            return;
        }


        /// <summary>
        /// Get status for a suscription type
        /// </summary>
        public void getSimpleBonusStatus(GetSimpleBonusStatusPathObject pathParams, String sessionToken, Dictionary<String, String> queryParams, Action<GetSimpleBonusStatusResult> callback=null) {
            
            // The same path as postSimpleBonus; GET reads the status, while POST (in
            // postSimpleBonus) claims.
            String URL_PATH = "/bonus/v1/simpleoption/{type}";
            
            // A null type returns before a request, and the callback is not invoked.
            if(pathParams.type == null) {
                Debug.LogError("getSimpleBonusStatus response failed: type request path param is required");
                return;
            }
            // Type "weekly" gives "/bonus/v1/simpleoption/weekly".
            URL_PATH = URL_PATH.Replace("{type}", pathParams.type);
            
            
            String query_args = "";
            
            // Optional, escaped query pairs.
            List<String> query_args_parts = new List<string> {};
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // GET with the session token and 2, like the other token-based calls.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.get(seamClient, URL_PATH + query_args, sessionToken, 2, (seamResponse) => {
                    // SeamResponse is attached before branching.
                    GetSimpleBonusStatusResult result = new GetSimpleBonusStatusResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // Only the Ok status fills BonusV1SimpleBonus.
                    if(response_code == SeamHttpStatusCodes.Ok){
                        result.BonusV1SimpleBonus = JsonHelpers.AutoDeserialize<BonusV1SimpleBonus>(seamResponse.Json);	
                        if(callback != null) {
                        callback(result);
                    }
                        
                    } else {
                        // Failure is logged and the callback receives a result with no model.
                        Debug.LogError("getSimpleBonusStatus response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if(callback != null) {
                        callback(result);
                    }
                        return;
                        
                    }
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Get status for a suscription type
        /// </summary>
        public void getSimpleBonusStatus(GetSimpleBonusStatusPathObject pathParams, String sessionToken, Action<GetSimpleBonusStatusResult> callback=null) {
            
            
            // Forwards with the token and an empty dictionary.
            getSimpleBonusStatus(pathParams, sessionToken , new Dictionary<String, String>() , callback );
            return;
        }


        /// <summary>
        /// Posts to the same URL that getSimpleBonusStatus reads, without a body and authenticated
        /// by the session token.
        /// </summary>
        public void postSimpleBonus(PostSimpleBonusPathObject pathParams, String sessionToken, Dictionary<String, String> queryParams, Action<PostSimpleBonusResult> callback=null) {
            
            // The same template as getSimpleBonusStatus; the HTTP verb alone separates the two.
            String URL_PATH = "/bonus/v1/simpleoption/{type}";
            
            // A null type stops the call, and no callback follows.
            if(pathParams.type == null) {
                Debug.LogError("postSimpleBonus response failed: type request path param is required");
                return;
            }
            // Type "weekly" gives "/bonus/v1/simpleoption/weekly".
            URL_PATH = URL_PATH.Replace("{type}", pathParams.type);
            
            
            String query_args = "";
            
            // Any query pairs are escaped and appended.
            List<String> query_args_parts = new List<string> {};
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // POST with a null body and an empty content type, plus the session token and 2.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.post(seamClient, URL_PATH + query_args, null, "", sessionToken, 2, (seamResponse) => {
                    // A fresh result per response.
                    PostSimpleBonusResult result = new PostSimpleBonusResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // A successful reply is parsed into the same BonusV1SimpleBonus model that the
                    // status read returns.
                    if(response_code == SeamHttpStatusCodes.Ok){
                        result.BonusV1SimpleBonus = JsonHelpers.AutoDeserialize<BonusV1SimpleBonus>(seamResponse.Json);	
                        if(callback != null) {
                        callback(result);
                    }
                        
                    } else {
                        // Non-Ok replies are logged, and the callback still runs with the model
                        // unset.
                        Debug.LogError("postSimpleBonus response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if(callback != null) {
                        callback(result);
                    }
                        return;
                        
                    }
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Forwards with an empty query dictionary.
        /// </summary>
        public void postSimpleBonus(PostSimpleBonusPathObject pathParams, String sessionToken, Action<PostSimpleBonusResult> callback=null) {
            
            
            postSimpleBonus(pathParams, sessionToken , new Dictionary<String, String>() , callback );
            return;
        }


        /// <summary>
        /// Add or increment a awardable Bonus for a user
        /// </summary>
        public void updateUserSimpleBonus(BonusV1UpdatableBonus bonusV1UpdatableBonus, UpdateUserSimpleBonusPathObject pathParams, Dictionary<String, String> queryParams, Action<UpdateUserSimpleBonusResult> callback=null) {
            
            // Shares its template with deleteSimpleBonus; this one is a PUT carrying a
            // BonusV1UpdatableBonus body.
            String URL_PATH = "/bonus/v1/simpleoption/{type}/{userId}";
            
            // Type is validated first; a null value returns without a request or a callback.
            if(pathParams.type == null) {
                Debug.LogError("updateUserSimpleBonus response failed: type request path param is required");
                return;
            }
            URL_PATH = URL_PATH.Replace("{type}", pathParams.type);
            
            // A null userId is caught after {type} is substituted and ends the call the same way.
            if(pathParams.userId == null) {
                Debug.LogError("updateUserSimpleBonus response failed: userId request path param is required");
                return;
            }
            // Type "weekly" and userId "u1" give "/bonus/v1/simpleoption/weekly/u1".
            URL_PATH = URL_PATH.Replace("{userId}", pathParams.userId);
            
            
            String query_args = "";
            
            // Optional, escaped query pairs.
            List<String> query_args_parts = new List<string> {};
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // The body is serialized at call time. No session token is sent, and the 3 is passed
            // through.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.put(seamClient, URL_PATH + query_args, JsonHelpers.Serialize(bonusV1UpdatableBonus).ToString(), "application/json", 3, (seamResponse) => {
                    // The result keeps only the raw response; the reply body is not parsed.
                    UpdateUserSimpleBonusResult result = new UpdateUserSimpleBonusResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // Runs for every status without logging; the status code is the only success
                    // signal.
                    if(callback != null) {
                        callback(result);
                    }
                    
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Add or increment a awardable Bonus for a user
        /// </summary>
        public void updateUserSimpleBonus(BonusV1UpdatableBonus bonusV1UpdatableBonus, UpdateUserSimpleBonusPathObject pathParams, Action<UpdateUserSimpleBonusResult> callback=null) {
            
            
            // Forwards with an empty dictionary.
            updateUserSimpleBonus(bonusV1UpdatableBonus, pathParams , new Dictionary<String, String>() , callback );
            return;
        }


        /// <summary>
        /// Delete an accumulative Bonus aggregates for a user
        /// </summary>
        public void deleteSimpleBonus(DeleteSimpleBonusPathObject pathParams, Dictionary<String, String> queryParams, Action<DeleteSimpleBonusResult> callback=null) {
            
            // The same template as updateUserSimpleBonus, sent as a DELETE.
            String URL_PATH = "/bonus/v1/simpleoption/{type}/{userId}";
            
            // A null type returns before any request is made.
            if(pathParams.type == null) {
                Debug.LogError("deleteSimpleBonus response failed: type request path param is required");
                return;
            }
            URL_PATH = URL_PATH.Replace("{type}", pathParams.type);
            
            // A null userId returns after {type} has been filled in, again without a callback.
            if(pathParams.userId == null) {
                Debug.LogError("deleteSimpleBonus response failed: userId request path param is required");
                return;
            }
            // Type "weekly" and userId "u1" give "/bonus/v1/simpleoption/weekly/u1".
            URL_PATH = URL_PATH.Replace("{userId}", pathParams.userId);
            
            
            String query_args = "";
            
            // Optional, escaped query pairs.
            List<String> query_args_parts = new List<string> {};
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // DELETE with no body and no session token.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.delete(seamClient, URL_PATH + query_args, 3, (seamResponse) => {
                    // Only SeamResponse is set on this result.
                    DeleteSimpleBonusResult result = new DeleteSimpleBonusResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // The callback is reached for any status, so callers must inspect
                    // result.SeamResponse.ResponseCode.
                    if(callback != null) {
                        callback(result);
                    }
                    
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Delete an accumulative Bonus aggregates for a user
        /// </summary>
        public void deleteSimpleBonus(DeleteSimpleBonusPathObject pathParams, Action<DeleteSimpleBonusResult> callback=null) {
            
            
            // Forwards with an empty dictionary.
            deleteSimpleBonus(pathParams , new Dictionary<String, String>() , callback );
            return;
        }


        /// <summary>
        /// Create a Bonus Scratcher Configuration
        /// </summary>
        public void postBonusScratcherConfig(BonusV1ScratcherConfig bonusV1ScratcherConfig, Dictionary<String, String> queryParams, Action<PostBonusScratcherConfigResult> callback=null) {
            
            // A fixed path with no placeholders and no trailing slash, unlike the bonus config
            // create path.
            String URL_PATH = "/bonus/v1/scratcher/config";
            
            String query_args = "";
            
            // Optional, escaped query pairs; none are required.
            List<String> query_args_parts = new List<string> {};
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // The scratcher config is serialized to JSON at call time; the 3 is passed through.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.post(seamClient, URL_PATH + query_args, JsonHelpers.Serialize(bonusV1ScratcherConfig).ToString(), "application/json", 3, (seamResponse) => {
                    // The raw response is attached before the status test.
                    PostBonusScratcherConfigResult result = new PostBonusScratcherConfigResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // Like createBonusConfig, only 201 is accepted. Any other code, including the
                    // Ok status, leaves BonusV1ScratcherConfig unset.
                    if(response_code == 201){
                        result.BonusV1ScratcherConfig = JsonHelpers.AutoDeserialize<BonusV1ScratcherConfig>(seamResponse.Json);	
                        if(callback != null) {
                        callback(result);
                    }
                        
                    } else {
                        // Failure is logged, and the callback still runs.
                        Debug.LogError("postBonusScratcherConfig response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if(callback != null) {
                        callback(result);
                    }
                        return;
                        
                    }
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Create a Bonus Scratcher Configuration
        /// </summary>
        public void postBonusScratcherConfig(BonusV1ScratcherConfig bonusV1ScratcherConfig, Action<PostBonusScratcherConfigResult> callback=null) {
            
            
            // An empty dictionary yields the bare path "/bonus/v1/scratcher/config".
            postBonusScratcherConfig(bonusV1ScratcherConfig , new Dictionary<String, String>() , callback );
            return;
        }


        /// <summary>
        /// Delete a Bonus Scratcher Configuration
        /// </summary>
        public void deleteBonusScratcherConfig(DeleteBonusScratcherConfigPathObject pathParams, Dictionary<String, String> queryParams, Action<DeleteBonusScratcherConfigResult> callback=null) {
            
            // The same template as updateBonusScratcherConfig; the verb selects the operation.
            String URL_PATH = "/bonus/v1/scratcher/config/{id}";
            
            // A null id stops the call, and the callback is not invoked.
            if(pathParams.id == null) {
                Debug.LogError("deleteBonusScratcherConfig response failed: id request path param is required");
                return;
            }
            // Id "7" gives "/bonus/v1/scratcher/config/7".
            URL_PATH = URL_PATH.Replace("{id}", pathParams.id);
            
            
            String query_args = "";
            
            // Optional, escaped query pairs.
            List<String> query_args_parts = new List<string> {};
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // DELETE without a body; the 3 is passed through.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.delete(seamClient, URL_PATH + query_args, 3, (seamResponse) => {
                    // This result holds only the raw response.
                    DeleteBonusScratcherConfigResult result = new DeleteBonusScratcherConfigResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // The callback runs for every status without logging; the status code tells
                    // success from failure.
                    if(callback != null) {
                        callback(result);
                    }
                    
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Delete a Bonus Scratcher Configuration
        /// </summary>
        public void deleteBonusScratcherConfig(DeleteBonusScratcherConfigPathObject pathParams, Action<DeleteBonusScratcherConfigResult> callback=null) {
            
            
            // Forwards with an empty dictionary.
            deleteBonusScratcherConfig(pathParams , new Dictionary<String, String>() , callback );
            return;
        }


        /// <summary>
        /// Search for a specific Bonus Scratcher Configuration
        /// </summary>
        public void searchBonusScratcherConfig(Dictionary<String, String> queryParams, Action<SearchBonusScratcherConfigResult> callback=null) {
            
            // A fixed search path; the criteria come only from the query string.
            String URL_PATH = "/bonus/v1/scratcher/config/search";
            
            
            String query_args = "";
            
            List<String> query_args_parts = new List<string> {};
            // Presence of the "limit" key is required, whatever its value; a missing key returns
            // before a request, and the callback never runs. There is no short overload for this
            // method.
            if(!queryParams.ContainsKey("limit")) {
                Debug.LogError("searchBonusScratcherConfig response failed: limit request querystring param is required");
                return;
            }
            // "skip" is checked second, so it is reported only when "limit" is present.
            if(!queryParams.ContainsKey("skip")) {
                Debug.LogError("searchBonusScratcherConfig response failed: skip request querystring param is required");
                return;
            }
            // Both required pairs and any extras are escaped and added, e.g.
            // {"limit":"5","skip":"10"} gives "limit=5" and "skip=10".
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            // After the required-key checks, at least two parts exist, so the "?" is always
            // present.
            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // GET without a session token; the 3 is passed through.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.get(seamClient, URL_PATH + query_args, 3, (seamResponse) => {
                    // A new result per response.
                    SearchBonusScratcherConfigResult result = new SearchBonusScratcherConfigResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // Only the Ok status parses the body into BonusV1ScratcherConfigSearch.
                    if(response_code == SeamHttpStatusCodes.Ok){
                        result.BonusV1ScratcherConfigSearch = JsonHelpers.AutoDeserialize<BonusV1ScratcherConfigSearch>(seamResponse.Json);	
                        if(callback != null) {
                        callback(result);
                    }
                        
                    } else {
                        // Other statuses are logged and still reach the callback, with the search
                        // model unset.
                        Debug.LogError("searchBonusScratcherConfig response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if(callback != null) {
                        callback(result);
                    }
                        return;
                        
                    }
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Obtains a Bonus Scratcher Configuration by its key
        /// </summary>
        public void getBonusScratcherConfigKey(GetBonusScratcherConfigKeyPathObject pathParams, Dictionary<String, String> queryParams, Action<GetBonusScratcherConfigKeyResult> callback=null) {
            
            // The literal "key" segment keeps key lookups on a separate route from
            // "/bonus/v1/scratcher/config/{id}".
            String URL_PATH = "/bonus/v1/scratcher/config/key/{key}";
            
            // A null key returns before any request, and no callback follows.
            if(pathParams.key == null) {
                Debug.LogError("getBonusScratcherConfigKey response failed: key request path param is required");
                return;
            }
            // Key "intro" gives "/bonus/v1/scratcher/config/key/intro".
            URL_PATH = URL_PATH.Replace("{key}", pathParams.key);
            
            
            String query_args = "";
            
            // Optional, escaped query pairs.
            List<String> query_args_parts = new List<string> {};
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // GET with the 3 passed through, unlike getBonusConfigByKey, which passes 1.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.get(seamClient, URL_PATH + query_args, 3, (seamResponse) => {
                    // The raw response is attached before branching.
                    GetBonusScratcherConfigKeyResult result = new GetBonusScratcherConfigKeyResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // Only the Ok status fills BonusV1ScratcherConfig.
                    if(response_code == SeamHttpStatusCodes.Ok){
                        result.BonusV1ScratcherConfig = JsonHelpers.AutoDeserialize<BonusV1ScratcherConfig>(seamResponse.Json);	
                        if(callback != null) {
                        callback(result);
                    }
                        
                    } else {
                        // Failure is logged, and the callback still receives the result.
                        Debug.LogError("getBonusScratcherConfigKey response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if(callback != null) {
                        callback(result);
                    }
                        return;
                        
                    }
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Obtains a Bonus Scratcher Configuration by its key
        /// </summary>
        public void getBonusScratcherConfigKey(GetBonusScratcherConfigKeyPathObject pathParams, Action<GetBonusScratcherConfigKeyResult> callback=null) {
            
            
            // Forwards with an empty dictionary.
            getBonusScratcherConfigKey(pathParams , new Dictionary<String, String>() , callback );
            return;
        }


        /// <summary>
        /// Update a specific Bonus Scratcher Configuration
        /// </summary>
        public void updateBonusScratcherConfig(BonusV1ScratcherConfig bonusV1ScratcherConfig, UpdateBonusScratcherConfigPathObject pathParams, Dictionary<String, String> queryParams, Action<UpdateBonusScratcherConfigResult> callback=null) {
            
            // Shares its template with deleteBonusScratcherConfig; this method sends a PUT with a
            // body.
            String URL_PATH = "/bonus/v1/scratcher/config/{id}";
            
            // A null id returns before serialization or any request, and the callback is not
            // invoked.
            if(pathParams.id == null) {
                Debug.LogError("updateBonusScratcherConfig response failed: id request path param is required");
                return;
            }
            // Id "7" gives "/bonus/v1/scratcher/config/7".
            URL_PATH = URL_PATH.Replace("{id}", pathParams.id);
            
            
            String query_args = "";
            
            // Optional, escaped query pairs.
            List<String> query_args_parts = new List<string> {};
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // PUT with the scratcher config serialized at call time; the 3 is passed through.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.put(seamClient, URL_PATH + query_args, JsonHelpers.Serialize(bonusV1ScratcherConfig).ToString(), "application/json", 3, (seamResponse) => {
                    // The result always carries the raw response.
                    UpdateBonusScratcherConfigResult result = new UpdateBonusScratcherConfigResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // An update succeeds on the Ok status, whereas postBonusScratcherConfig
                    // requires 201.
                    if(response_code == SeamHttpStatusCodes.Ok){
                        result.BonusV1ScratcherConfig = JsonHelpers.AutoDeserialize<BonusV1ScratcherConfig>(seamResponse.Json);	
                        if(callback != null) {
                        callback(result);
                    }
                        
                    } else {
                        // Non-Ok replies are logged, and the callback gets a result with no model.
                        Debug.LogError("updateBonusScratcherConfig response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if(callback != null) {
                        callback(result);
                    }
                        return;
                        
                    }
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Update a specific Bonus Scratcher Configuration
        /// </summary>
        public void updateBonusScratcherConfig(BonusV1ScratcherConfig bonusV1ScratcherConfig, UpdateBonusScratcherConfigPathObject pathParams, Action<UpdateBonusScratcherConfigResult> callback=null) {
            
            
            // Keeps the body-then-path argument order and adds an empty dictionary.
            updateBonusScratcherConfig(bonusV1ScratcherConfig, pathParams , new Dictionary<String, String>() , callback );
            return;
        }


        /// <summary>
        /// Get the next Scratcher to activate for the user
        /// </summary>
        public void getMyNextScratcher(String sessionToken, Dictionary<String, String> queryParams, Action<GetMyNextScratcherResult> callback=null) {
            
            // No path variables, so there is no validation step; the session token is the only
            // required input.
            String URL_PATH = "/bonus/v1/scratcher/next";
            
            String query_args = "";
            
            // Optional, escaped query pairs.
            List<String> query_args_parts = new List<string> {};
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // GET through the token-taking overload, with 2.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.get(seamClient, URL_PATH + query_args, sessionToken, 2, (seamResponse) => {
                    // A fresh result per response.
                    GetMyNextScratcherResult result = new GetMyNextScratcherResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // Only the Ok status parses the body into BonusV1Scratcher.
                    if(response_code == SeamHttpStatusCodes.Ok){
                        result.BonusV1Scratcher = JsonHelpers.AutoDeserialize<BonusV1Scratcher>(seamResponse.Json);	
                        if(callback != null) {
                        callback(result);
                    }
                        
                    } else {
                        // Failure is logged and still reaches the callback, with BonusV1Scratcher
                        // unset.
                        Debug.LogError("getMyNextScratcher response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if(callback != null) {
                        callback(result);
                    }
                        return;
                        
                    }
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Get the next Scratcher to activate for the user
        /// </summary>
        public void getMyNextScratcher(String sessionToken, Action<GetMyNextScratcherResult> callback=null) {
            
            
            // Forwards with an empty query dictionary.
            getMyNextScratcher(sessionToken , new Dictionary<String, String>() , callback );
            return;
        }


        /// <summary>
        /// Claims a scratcher by id using the session token. The response is parsed into the same
        /// BonusV1Scratcher model that getMyNextScratcher returns.
        /// </summary>
        public void postBonusScratcherClaim(PostBonusScratcherClaimPathObject pathParams, String sessionToken, Dictionary<String, String> queryParams, Action<PostBonusScratcherClaimResult> callback=null) {
            
            // A single {id} placeholder under the claim segment.
            String URL_PATH = "/bonus/v1/scratcher/claim/{id}";
            
            // A null id ends the call before any request, and the callback is not invoked.
            if(pathParams.id == null) {
                Debug.LogError("postBonusScratcherClaim response failed: id request path param is required");
                return;
            }
            // Id "9" gives "/bonus/v1/scratcher/claim/9", inserted without escaping.
            URL_PATH = URL_PATH.Replace("{id}", pathParams.id);
            
            
            String query_args = "";
            
            // Optional, escaped query pairs.
            List<String> query_args_parts = new List<string> {};
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // POST with a null body and an empty content type; the session token and 2 go to the
            // token-taking overload.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.post(seamClient, URL_PATH + query_args, null, "", sessionToken, 2, (seamResponse) => {
                    // The raw response is attached before the status check.
                    PostBonusScratcherClaimResult result = new PostBonusScratcherClaimResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // Success is the Ok status; only then is BonusV1Scratcher filled.
                    if(response_code == SeamHttpStatusCodes.Ok){
                        result.BonusV1Scratcher = JsonHelpers.AutoDeserialize<BonusV1Scratcher>(seamResponse.Json);	
                        if(callback != null) {
                        callback(result);
                    }
                        
                    } else {
                        // Any other status is logged, and the callback still runs.
                        Debug.LogError("postBonusScratcherClaim response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if(callback != null) {
                        callback(result);
                    }
                        return;
                        
                    }
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Forwards with the token and an empty dictionary.
        /// </summary>
        public void postBonusScratcherClaim(PostBonusScratcherClaimPathObject pathParams, String sessionToken, Action<PostBonusScratcherClaimResult> callback=null) {
            
            
            postBonusScratcherClaim(pathParams, sessionToken , new Dictionary<String, String>() , callback );
            return;
        }


        /// <summary>
        /// Creates a scratcher from a full BonusV1Scratcher body, without a session token, unlike
        /// the claim and next-scratcher calls.
        /// </summary>
        public void postBonusScratcher(BonusV1Scratcher bonusV1Scratcher, Dictionary<String, String> queryParams, Action<PostBonusScratcherResult> callback=null) {
            
            // A fixed path ending in "create", with no placeholders to check.
            String URL_PATH = "/bonus/v1/scratcher/create";
            
            String query_args = "";
            
            // Optional, escaped query pairs.
            List<String> query_args_parts = new List<string> {};
            foreach (KeyValuePair<string, string> parameter in queryParams) {
                query_args_parts.Add(String.Format("{0}={1}",
                    Uri.EscapeDataString(parameter.Key),
                    Uri.EscapeDataString(parameter.Value)
                ));
            }

            if (query_args_parts.Count > 0) {
                query_args = "?" + String.Join("&", query_args_parts.ToArray());
            }
            
            // The scratcher is serialized at call time and sent as JSON; the 3 is passed through.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.post(seamClient, URL_PATH + query_args, JsonHelpers.Serialize(bonusV1Scratcher).ToString(), "application/json", 3, (seamResponse) => {
                    // A new result per response, with SeamResponse set before the branch.
                    PostBonusScratcherResult result = new PostBonusScratcherResult();
                    result.SeamResponse = seamResponse;
                    long response_code = seamResponse.ResponseCode;
                    
                        
                    // Like the other create calls, only 201 (HTTP Created) fills BonusV1Scratcher;
                    // any other code, the Ok status included, takes the failure branch.
                    if(response_code == 201){
                        result.BonusV1Scratcher = JsonHelpers.AutoDeserialize<BonusV1Scratcher>(seamResponse.Json);	
                        if(callback != null) {
                        callback(result);
                    }
                        
                    } else {
                        // Failure is logged, and the callback receives the result with no model.
                        Debug.LogError("postBonusScratcher response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if(callback != null) {
                        callback(result);
                    }
                        return;
                        
                    }
                    // CATCH ALL
                    return;
                })
            );
        }

        /// <summary>
        /// Forwards with an empty dictionary, so the request goes to the bare
        /// "/bonus/v1/scratcher/create" path.
        /// </summary>
        public void postBonusScratcher(BonusV1Scratcher bonusV1Scratcher, Action<PostBonusScratcherResult> callback=null) {
            
            
            postBonusScratcher(bonusV1Scratcher , new Dictionary<String, String>() , callback );
            return;
        }


    }
}
