/*
 * Declares the promotion operations a client can call: creating, searching, reading, updating and
 * deleting promotions, reading current promotions and applying promotions to documents. Each
 * method returns void and reports its outcome to an optional callback typed to that operation's
 * result, defaulting to null. Create, update and delete come with and without a dictionary of
 * string query parameters. The calls that apply promotions or read current ones take a session
 * token, and readPromotion can be called with or without one.
 */
using System;
using System.Collections.Generic;

using Zenject;
using UnityEngine;
using UnityEngine.Events;
using Between.Seam.SDK.Information;
using Between.Seam.SDK.RestClient.InformationPath;
using Seam.SDK.RestClient.InformationPath;
using Seam.SDK.promotions.Model;
using Seam.SDK.promotions.Path;
using Seam.SDK.promotions.Result;

namespace Seam.SDK.promotions {
  public interface SeamPromotions {

    /// <summary>
    /// createPromotion and updatePromotion share PromotionV1PromotionModel as their body.
    /// </summary>
    void createPromotion(PromotionV1PromotionModel promotionV1PromotionModel,  Dictionary<string,string> queryParams ,System.Action<CreatePromotionResult> callback = null);

    void createPromotion(PromotionV1PromotionModel promotionV1PromotionModel, System.Action<CreatePromotionResult> callback = null);


    void searchPromotion( Dictionary<string,string> queryParams ,System.Action<SearchPromotionResult> callback = null);

    /// <summary>
    /// currentPromotion and applyCurrentPromotions have only one form each, which takes both a
    /// session token and the query dictionary.
    /// </summary>
    void currentPromotion(System.String sessionToken,  Dictionary<string,string> queryParams ,System.Action<CurrentPromotionResult> callback = null);

    void applyCurrentPromotions(PromotionV1DocsToPromoteModel promotionV1DocsToPromoteModel, System.String sessionToken,  Dictionary<string,string> queryParams ,System.Action<ApplyCurrentPromotionsResult> callback = null);

    /// <summary>
    /// applyPromotion sends the same PromotionV1DocsToPromoteModel as applyCurrentPromotions, plus
    /// a path object picking out the promotion; both of its overloads need a session token.
    /// </summary>
    void applyPromotion(PromotionV1DocsToPromoteModel promotionV1DocsToPromoteModel, ApplyPromotionPathObject pathParams, System.String sessionToken,  Dictionary<string,string> queryParams ,System.Action<ApplyPromotionResult> callback = null);

    void applyPromotion(PromotionV1DocsToPromoteModel promotionV1DocsToPromoteModel, ApplyPromotionPathObject pathParams, System.String sessionToken, System.Action<ApplyPromotionResult> callback = null);


    /// <summary>
    /// The four readPromotion overloads cover every mix of session token and query dictionary.
    /// </summary>
    void readPromotion(ReadPromotionPathObject pathParams, System.String sessionToken,  Dictionary<string,string> queryParams ,System.Action<ReadPromotionResult> callback = null);

    void readPromotion(ReadPromotionPathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<ReadPromotionResult> callback = null);

    void readPromotion(ReadPromotionPathObject pathParams, System.Action<ReadPromotionResult> callback = null);

    void readPromotion(ReadPromotionPathObject pathParams, System.String sessionToken, System.Action<ReadPromotionResult> callback = null);


    void updatePromotion(PromotionV1PromotionModel promotionV1PromotionModel, UpdatePromotionPathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<UpdatePromotionResult> callback = null);

    void updatePromotion(PromotionV1PromotionModel promotionV1PromotionModel, UpdatePromotionPathObject pathParams, System.Action<UpdatePromotionResult> callback = null);


    void deletePromotion(DeletePromotionPathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<DeletePromotionResult> callback = null);

    void deletePromotion(DeletePromotionPathObject pathParams, System.Action<DeletePromotionResult> callback = null);


  }
}
