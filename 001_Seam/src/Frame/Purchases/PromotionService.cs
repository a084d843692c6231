/*
 * Fetches the signed-in user's current promotions from the Seam promotions client, downloads each
 * promotion's images and keeps the result in Promotions. GetTodayPromotionsAsync returns the
 * cached list while the session token is unchanged; otherwise it requests fresh data and converts
 * each model through GetPromotionsFromSeamPromotions and GetPromotionFromSeamPromotion.
 * OnPromosUpdated then finds the earliest-ending promotion and arms one timer. When the timer
 * fires, OnTimerExpires raises PromoEnded for each expired entry, removes it and re-arms.
 * Regaining application focus re-checks that end time, and logout stops the timer.
 */
using System;
using System.Collections.Generic;
using Between;
using Frame.AssetLoading;
using Frame.Authentication;
using Frame.Logger;
using Frame.Networking;
using Seam.SDK;
using Seam.SDK.Core;
using Seam.SDK.promotions;
using Seam.SDK.promotions.Enumeration;
using Seam.SDK.promotions.Path;
using Seam.SDK.promotions.Result;
using UniRx;
using UnityEngine;

namespace Frame.Purchases
{
    public class PromotionService : IPromotionService
    {
        private const                                string                                                ImageFolderName = "promotions";
        public                                       List<Promotion>                                       Promotions { get; private set; }
        /// <summary>
        /// Tag to ordered image types; the order matters because the download callback pairs
        /// imageUrls[i] with imageTypes[i].
        /// </summary>
        private readonly                             Dictionary<string, ImageType[]>                       _imageTypesByTag;
        private                                      SeamPromotions                                        _seamPromotionsProxy;
        private                                      IDisposable                                           _timer;
        /// <summary>
        /// Promotion with the smallest To; it is null when the list is empty, and OnAppFocus then
        /// arms no timer.
        /// </summary>
        private                                      Promotion                                             _earliestToEnd;
        public event                                 Action                                                PromosUpdated;
        public event                                 Action<string>                                        PromoEnded;
        private readonly                             IAuthenticationService                                _authenticationService;
        private readonly                             IImageLoadingService _imageLoadingService;
        /// <summary>
        /// The cache flag is only honoured together with _cachedSessionToken, so a cached list
        /// belongs to the token it was fetched with.
        /// </summary>
        private                                      bool                                                  _promotionsAreCached;
        private                                      string                                                _cachedSessionToken;
        /// <summary>
        /// Promotions ending further out than this are not waited on directly; SetTimer waits this
        /// long and then recomputes.
        /// </summary>
        private const                                int                                                   RefreshTimeInDays = 30;

        public PromotionService(SeamEnvironment environment, SeamOptions options, IAuthenticationService authenticationService, IImageLoadingService imageLoadingService, IUserService userService)
        {
            _imageTypesByTag           = new Dictionary<string, ImageType[]> { { "STORE", new[] { ImageType.SHOP, ImageType.TILE, ImageType.POPUP, ImageType.BUTTON } } };
            _seamPromotionsProxy       = SeamPromotionsClient.Builder().Build(environment.region, environment.stage, environment.endPoint, environment.appId, environment.appSecret, environment.userSecret, options);
            Promotions                 = new List<Promotion>();
            _promotionsAreCached       = false;
            _authenticationService     = authenticationService;
            _imageLoadingService       = imageLoadingService;
            // Logout only stops the timer; see OnUserLogout.
            userService.LogoutFinished+= OnUserLogout;
            RalteroLog.LogDebug("PromotionService::.ctor - PromotionService initialized");
            // Each focus change goes to OnAppFocus, so promotions that ended while the app was
            // unfocused are handled when focus returns.
            Observable.EveryApplicationFocus().Subscribe(OnAppFocus);
        }

        /// <summary>
        /// Forces the next GetTodayPromotionsAsync call to hit the server; the Promotions list
        /// itself is left as it is.
        /// </summary>
        public void CleanCache()
        {
            _promotionsAreCached = false;
            _cachedSessionToken = null;
        }
        
        public void GetTodayPromotionsAsync(Action<List<Promotion>> callback, Action errorCallback)
        {
            // A different user or a refreshed token no longer matches _cachedSessionToken, so a
            // new request is made even if the cache flag is set.
            if (_promotionsAreCached && _cachedSessionToken == _authenticationService.CurrentSession.SessionToken)
            {
                callback?.Invoke(Promotions);
                return;
            }
            
            Dictionary<string, string> contextParameters = new Dictionary<string, string>();
            _seamPromotionsProxy.currentPromotion(_authenticationService.CurrentSession.SessionToken, contextParameters, currentPromotionResult =>
            {
                SEAMTools.ProcessResult(currentPromotionResult, () =>
                {
                    // The cache is marked valid before the model check, so a success with a null
                    // model still counts as cached and later calls return the existing list.
                    _promotionsAreCached = true;
                    _cachedSessionToken = _authenticationService.CurrentSession.SessionToken;
                    if (currentPromotionResult.PromotionV1CurrentPromotionsModel == null)
                    {
                        RalteroLog.LogError("PromotionService::GetTodayPromotionsAsync - Get today promotions succeeded, but promotions response model was null response - {0}", currentPromotionResult.SeamResponse.Json);
                        callback?.Invoke(Promotions);
                        return;
                    }
                    RalteroLog.LogDebug("PromotionService::GetTodayPromotionsAsync - Successfully retrieved promotions for logged in user");
                    // If the response list is empty, this cleared list is what the caller
                    // receives; otherwise GetPromotionsFromSeamPromotions replaces Promotions with
                    // a new list.
                    Promotions.Clear();
                    GetPromotionsFromSeamPromotions(currentPromotionResult.PromotionV1CurrentPromotionsModel, list =>
                    {
                        // The timer and PromosUpdated are handled before the caller's callback
                        // sees the list.
                        OnPromosUpdated();
                        callback?.Invoke(list);
                    });
                }, () =>
                {
                    RalteroLog.LogError("PromotionService", "GetPromotionByIdAsync", currentPromotionResult.SeamError.message);
                    errorCallback?.Invoke();
                });
            });
        }

        /// <summary>
        /// Reads a single promotion by id without touching Promotions, the cache or the timer;
        /// error runs both on a failed request and on a null model.
        /// </summary>
        public void GetPromotionByIdAsync(string id, Action<Promotion> callback, Action error)
        {
            var readPromotionPathObject = new ReadPromotionPathObject { id = id };

            _seamPromotionsProxy.readPromotion(readPromotionPathObject, _authenticationService.CurrentSession.SessionToken, (promotionResult) =>
            {
                SEAMTools.ProcessResult(promotionResult, () =>
                {
                    if (promotionResult.PromotionV1PromotionModel == null)
                    {
                        RalteroLog.LogError("PromotionService::GetPromotionByIdAsync - Get promotion by id succeeded, but promotions response model was null response - {0}", promotionResult.SeamResponse.Json);
                        error?.Invoke();
                        return;
                    }
                    RalteroLog.LogDebug("PromotionService::GetPromotionByIdAsync - Successfully retrieved promotion by id for logged in user");
                    GetPromotionFromSeamPromotion(promotionResult.PromotionV1PromotionModel, callback);
                }, () =>
                {
                    RalteroLog.LogError("PromotionService", "GetPromotionByIdAsync", promotionResult.SeamError.message);
                    error?.Invoke();
                });
            });
        }

        /// <summary>
        /// Starts every conversion at once. Each result is stored at its original index, so the
        /// order matches the server's order whatever the completion order. Only the completion that
        /// brings counter to the total publishes the list. Example: with 3 models finishing in the
        /// order 2, 0, 1, the third completion makes counter 3 and builds [p0, p1, p2].
        /// </summary>
        private void GetPromotionsFromSeamPromotions(List<Seam.SDK.promotions.Model.PromotionV1PromotionModel> seamPromotions, Action<List<Promotion>> callback)
        {
            // With no models the loop would never call back, so the current list (already cleared
            // by the caller) is returned directly.
            if (seamPromotions.Count == 0)
            {
                callback.Invoke(Promotions);
                return;
            }
            
            var promotions = new Promotion[seamPromotions.Count];
            int counter = 0;
            for (int i = 0; i < seamPromotions.Count; i++)
            {
                var seamPromotion = seamPromotions[i];

                // A C# for loop shares one variable across iterations, so the closure captures
                // this per-iteration copy instead.
                int index = i;
                GetPromotionFromSeamPromotion(seamPromotion, clientPromotion =>
                {
                    promotions[index] = clientPromotion;
                    if (++counter != seamPromotions.Count)
                    {
                        return;
                    }
                    Promotions = new List<Promotion>(promotions);
                    callback?.Invoke(Promotions);
                });
            }
        }

        /// <summary>
        /// Builds one Promotion. It parses the action type, collects one URL per image type,
        /// downloads them all in one call, then maps each type to the texture stored under its URL.
        /// </summary>
        private void GetPromotionFromSeamPromotion(Seam.SDK.promotions.Model.PromotionV1PromotionModel seamPromotion, Action<Promotion> callback)
        {
            // The TryParse result is not checked; an unrecognised type leaves type at
            // default(ActionType).
            Enum.TryParse<ActionType>(seamPromotion.action.type, out var type);
            var images = new Dictionary<ImageType, Texture2D>();
            var imageUrls = new List<string>();
            
            var tagMock = "STORE";
            var imageTypes = _imageTypesByTag[tagMock];
            foreach (var imageType in imageTypes)
            {
                // A missing image adds an empty string so that imageUrls stays index-aligned with
                // imageTypes.
                var imageUrl = string.Empty;
                if (seamPromotion.images != null && seamPromotion.images.TryGetValue(imageType.ToString(), out var imageUrlObj))
                {
                    imageUrl = (string) imageUrlObj;
                }
                imageUrls.Add(imageUrl);
            }
            
            _imageLoadingService.DownloadImages(imageUrls, ImageFolderName, texturesByUrl =>
            {
                for (var i = 0; i < imageUrls.Count; i++)
                {
                    // A URL with no texture leaves null for that image type, because TryGetValue
                    // sets the out value to default.
                    texturesByUrl.TryGetValue(imageUrls[i], out var texture);
                    images[imageTypes[i]] = texture;
                }
                texturesByUrl.Clear();
                imageUrls.Clear();
                callback?.Invoke(new Promotion(seamPromotion._id, seamPromotion.enabled, seamPromotion.priority, seamPromotion.from, seamPromotion.to, new PromoAction(type, seamPromotion.action.value), images, tagMock));
            }, true);
        }
        
        /// <summary>
        /// Disposes any running timer, finds the smallest To by a linear scan, arms a new timer and
        /// raises PromosUpdated. Example: with end times in 5, 2 and 9 days, the 2-day promotion
        /// becomes _earliestToEnd.
        /// </summary>
        private void OnPromosUpdated()
        {
            _timer?.Dispose();
            _earliestToEnd = null;
            // With an empty list the method returns before PromosUpdated, so listeners are not
            // notified that the list became empty, and no timer is left running.
            if (Promotions.Count == 0)
                return;
            
            _earliestToEnd = Promotions[0];
            for (int i = 1; i < Promotions.Count; ++i)
            {
                if (Promotions[i].To < _earliestToEnd.To)
                    _earliestToEnd = Promotions[i];
            }
            SetTimer();
            PromosUpdated?.Invoke();
        }

        /// <summary>
        /// Removes every promotion whose To is at or before now and raises PromoEnded with its id
        /// before removing it. Then OnPromosUpdated recomputes the next timer.
        /// </summary>
        private void OnTimerExpires(long value)
        {
            _timer?.Dispose();
            // The index advances only when nothing is removed, because RemoveAt shifts the next
            // element into slot i.
            for (var i = 0; i < Promotions.Count;)
            {
                var promotion = Promotions[i];
                if (promotion.To <= DateTime.UtcNow)
                {
                    PromoEnded?.Invoke(promotion.Id);
                    Promotions.RemoveAt(i);
                    continue;
                }
                
                ++i;
            }
            OnPromosUpdated();
        }

        /// <summary>
        /// Any timer is disposed on every focus change. It is re-armed only on gaining focus with a
        /// tracked promotion and a valid session, so losing focus leaves no timer running.
        /// </summary>
        private void OnAppFocus(bool hasFocus)
        {
            _timer?.Dispose();
            if (hasFocus && _earliestToEnd != null && _authenticationService.HasValidSession())
            {
                if (_earliestToEnd.To <= DateTime.UtcNow)
                {
                    // The end time already passed while unfocused, so expiry is processed now
                    // rather than scheduled.
                    OnTimerExpires(0);
                }
                else
                {
                    SetTimer();
                }
            }
        }

        /// <summary>
        /// Arms a single-shot timer for the time left until the earliest end. The wait runs on the
        /// thread pool and the handler is moved back to the main thread, where Promotions is
        /// changed. Example: 45 days left is more than 30, so the timer fires at 30 days and calls
        /// OnPromosUpdated; that finds 15 days left and arms an exact timer.
        /// </summary>
        private void SetTimer()
        {
            var timeToEnd = _earliestToEnd.To - DateTime.UtcNow;
            var refreshMilliseconds = TimeSpan.FromDays(RefreshTimeInDays).TotalMilliseconds;
            if (timeToEnd.TotalMilliseconds > refreshMilliseconds)
            {
                _timer = Observable
                    .Timer(TimeSpan.FromMilliseconds(refreshMilliseconds), Scheduler.ThreadPool)
                    .ObserveOnMainThread().Subscribe(_=>OnPromosUpdated());
            }
            else
            {
                _timer = Observable
                    .Timer(timeToEnd, Scheduler.ThreadPool)
                    .ObserveOnMainThread().Subscribe(OnTimerExpires);
            }
        }

        /// <summary>
        /// Only the timer is stopped; Promotions and the cache fields are kept.
        /// </summary>
        private void OnUserLogout()
        {
            _timer?.Dispose();
        }
    }
}
