/*
 * Declares gift operations as void methods that pass a per-operation result to an optional
 * callback. createGift and updateGift take a GiftV1Model body, while read, update, delete, claim
 * and cleanAssignTest take path objects. claimGift is the only one that also needs a session
 * token. searchGifts exists only with a query dictionary, while cleanUpTests can be called with no
 * arguments at all.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.gift;
using Seam.SDK.gift.Model;
using Seam.SDK.gift.Path;
using Seam.SDK.gift.Result;

namespace Seam.SDK.gift
{
    public interface SeamGift
    {
        // operations
        // claimGift
        void claimGift(ClaimGiftPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<ClaimGiftResult> callback = null);

        void claimGift(ClaimGiftPathObject pathParams, string sessionToken, Action<ClaimGiftResult> callback = null);

        // createGift
        void createGift(GiftV1Model giftV1Model, Dictionary<string, string> queryParams, Action<CreateGiftResult> callback = null);

        void createGift(GiftV1Model giftV1Model, Action<CreateGiftResult> callback = null);

        // readGift
        void readGift(ReadGiftPathObject pathParams, Dictionary<string, string> queryParams, Action<ReadGiftResult> callback = null);

        void readGift(ReadGiftPathObject pathParams, Action<ReadGiftResult> callback = null);

        // updateGift
        void updateGift(GiftV1Model giftV1Model, UpdateGiftPathObject pathParams, Dictionary<string, string> queryParams, Action<UpdateGiftResult> callback = null);

        /// <summary>
        /// updateGift reuses the GiftV1Model body type from createGift and takes the path object
        /// after it.
        /// </summary>
        void updateGift(GiftV1Model giftV1Model, UpdateGiftPathObject pathParams, Action<UpdateGiftResult> callback = null);

        // deleteGift
        void deleteGift(DeleteGiftPathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteGiftResult> callback = null);

        void deleteGift(DeleteGiftPathObject pathParams, Action<DeleteGiftResult> callback = null);

        // searchGifts
        void searchGifts(Dictionary<string, string> queryParams, Action<SearchGiftsResult> callback = null);

        // cleanUpTests
        void cleanUpTests(Dictionary<string, string> queryParams, Action<CleanUpTestsResult> callback = null);

        /// <summary>
        /// cleanUpTests(null) is ambiguous because null converts to both the dictionary and the
        /// callback parameter; use callback: null or a cast to choose.
        /// </summary>
        void cleanUpTests(Action<CleanUpTestsResult> callback = null);

        // cleanAssignTest
        void cleanAssignTest(CleanAssignTestPathObject pathParams, Dictionary<string, string> queryParams, Action<CleanAssignTestResult> callback = null);

        void cleanAssignTest(CleanAssignTestPathObject pathParams, Action<CleanAssignTestResult> callback = null);
    }
}
