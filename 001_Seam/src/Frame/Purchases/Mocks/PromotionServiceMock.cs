/*
 * Serves a fixed pair of promotions in place of a network source. Each fetch builds two models
 * ending 10 and 25 seconds after the call, downloads each model's images through the image-loading
 * service, and replaces Promotions once every conversion has called back. After each fetch,
 * OnPromosUpdated finds the promotion that ends first and arms one UniRx timer, kept in _timer,
 * for that moment. When the timer fires, ended promotions are removed with one PromoEnded event
 * per id, and the cycle repeats on what remains. A focus change drops the timer, and regaining
 * focus either expires overdue promotions at once or re-arms the timer.
 */
using UniRx;
using System;
using System.Linq;
using System.Collections.Generic;
using Seam.Constants.Enums.promotions;
using Seam.SDK.promotions.Dto;
using Seam.SDK.promotions.Model;
using Frame.Logger;
using Frame.Tracker;
using Frame.AssetLoading;

namespace Frame.Purchases.Mocks
{
    /// <summary>
    /// Basic implementation for today's promotions fetcher. Asynchronously fetches all today promotions and provide
    /// them only when it was last time, refreshes after specific threshold hit.
    /// </summary>
    public class PromotionServiceMock : IPromotionService
    {
        /// <summary>
        /// Folder name passed to DownloadImages with each batch of URLs.
        /// </summary>
        private const string ImageFolderName = "promotionsMock";
        private const bool IsGonnaFail = false;
        /// <summary>
        /// Upper bound on a single timer wait used by SetTimer: 30 days, which is 2,592,000,000 ms.
        /// </summary>
        private const int RefreshTimeInDays = 30;

        private readonly IImageLoadingService _imageLoadingService;

        private readonly List<IDisposable> _timers = new List<IDisposable>();
        /// <summary>
        /// The live expiry subscription; every path that re-arms disposes the previous one first,
        /// so this field never holds two running timers.
        /// </summary>
        private IDisposable _timer;
        /// <summary>
        /// The promotion with the smallest To after the last update, or null when the list was
        /// empty; SetTimer and OnAppFocus both read it.
        /// </summary>
        private Promotion _earliestToEnd;

        /// <summary>
        /// Event for listeners to sync up with updating progress
        /// </summary>
        public event Action PromosUpdated;

        /// <summary>
        /// Event to call on every promo end
        /// </summary>
        public event Action<string> PromoEnded;

        /// <summary>
        /// List of all current user promos
        /// </summary>
        public List<Promotion> Promotions { get; private set; }

        /// <summary>
        /// Constructor for mock promotion service. Sets up subscription to app's focus state.
        /// </summary>
        public PromotionServiceMock(IImageLoadingService imageLoadingService)
        {
            _imageLoadingService = imageLoadingService;

            Promotions = new List<Promotion>();

            // Each focus change is routed to OnAppFocus, which pauses or re-arms the expiry timer.
            Observable.EveryApplicationFocus().Subscribe(OnAppFocus);

            RalteroLog.LogDebug("NetworkPromotionService::.ctor - NetworkPromotionService initialized");
        }

        public void CleanCache()
        {
        }

        /// <summary>
        /// Builds mock promotions, then loads images for them. When all is done
        /// provides them in <see cref="callback"/>.
        /// </summary>
        /// <param name="callback">Called after request is done.</param>
        /// <param name="errorCallback">Called on fail.</param>
        public void GetTodayPromotionsAsync(Action<List<Promotion>> callback, Action errorCallback)
        {
            // Both models start now; "id1" ends 10 s later and "id2" 25 s later, so id1 is the
            // first to expire, and id2 carries no image URLs.
            var response = new List<PromotionV1PromotionModel>
            {
                new PromotionV1PromotionModel
                {
                    _id = "id1",
                    enabled = true,
                    priority = 10,
                    from = DateTime.UtcNow,
                    to = DateTime.UtcNow.AddSeconds(10),
                    action = new PromotionV1ActionModel
                    {
                        type = "BONUS",
                        value = 1900
                    },
                    images = new Dictionary<string, object>
                    {
                        { "SHOP", "https://cdn.promo-assets.example/uploads/rpgPromotion/e336c6383f83bce171dba505dfff7b8a3f4df1a18a818e11cdaad5403282bdcbe5ab817942af1f80b247f4cec1f253241580f3c319cf2311ccebd137adbd2d64.png"},
                        { "TILE", "https://cdn.promo-assets.example/uploads/rpgPromotion/b5cf4756c592893f600948a01ed2f216323172f5b54c480dc44f91cf025d699c966dbdac52141b8b7f88e63565f26713bc848df05ce5cf6640c082aa9a3b71e5.png"},
                        { "POPUP", "https://cdn.promo-assets.example/uploads/rpgPromotion/404f3902f5bfa3313622323a7ac0cc2008a3023270b77067a8a19eb1b49913649668b70a181fecb3599182a9a30c2ffa99e324204b0a60606da2a1295db1d100.png"},
                    }
                },
                new PromotionV1PromotionModel
                {
                    _id = "id2",
                    enabled = true,
                    priority = 4,
                    from = DateTime.UtcNow,
                    to = DateTime.UtcNow.AddSeconds(25),
                    action = new PromotionV1ActionModel
                    {
                        type = "BONUS",
                        value = 1800
                    },
                    images = null
                }
            };

            // The list is emptied before conversion, so it reads empty while images download; with
            // an empty response the callback would receive this cleared list.
            Promotions.Clear();
            // The caller's callback runs before OnPromosUpdated, so the caller sees the list
            // before the expiry timer is armed and before PromosUpdated fires.
            GetPromotionsFromSeamPromotions(response, list =>
            {
                callback?.Invoke(list);
                OnPromosUpdated();
            });
        }

        public void GetPromotionByIdAsync(string id, Action<Promotion> callback, Action error)
        {
            // Each lookup rebuilds the whole mock set, replacing Promotions and re-arming the
            // timer, then searches it; an id such as "id3" matches nothing and goes to error.
            GetTodayPromotionsAsync(promotions =>
            {
                var promotion = promotions.FirstOrDefault(promo => promo.Id == id);

                if (promotion != null)
                {
                    callback?.Invoke(promotion);
                }
                else
                {
                    error?.Invoke();
                }
            }, error);
        }

        /// <summary>
        /// Converts every model at once, keeps results in input order through the captured index,
        /// and publishes only when the last conversion reports back.
        /// </summary>
        private void GetPromotionsFromSeamPromotions(List<PromotionV1PromotionModel> seamPromotions,
            Action<List<Promotion>> callback)
        {
            // With nothing to convert, no callback would ever fire from the loop, so the current
            // list is returned directly.
            if (seamPromotions.Count == 0)
            {
                callback.Invoke(Promotions);
                return;
            }

            var promotions = new Promotion[seamPromotions.Count];
            int counter = 0;

            for (int i = 0; i < seamPromotions.Count; ++i)
            {
                // Copied per iteration so each callback writes its own slot; if id2's images
                // finish before id1's, id2 still lands at index 1.
                int index = i;
                GetPromotionFromSeamPromotion(seamPromotions[index], clientPromotion =>
                {
                    promotions[index] = clientPromotion;

                    // Completion order does not matter: with two models, the second callback to
                    // arrive brings counter to 2 and publishes the array as a new list. A
                    // conversion that never calls back leaves Promotions unreplaced and the
                    // callback unsent.
                    if (++counter == seamPromotions.Count)
                    {
                        Promotions = new List<Promotion>(promotions);
                        callback?.Invoke(Promotions);
                    }

                });
            }
        }

        /// <summary>
        /// The array order fixes the order in which URLs are built and the index later used to pair
        /// textures back to image types.
        /// </summary>
        private readonly Dictionary<string, ImageType[]> _imageTypesByTag = new Dictionary<string, ImageType[]>
        {
            {"STORE", new[] {ImageType.SHOP, ImageType.TILE, ImageType.POPUP, ImageType.BUTTON}}
        };

        private void GetPromotionFromSeamPromotion(PromotionV1PromotionModel seamPromotion, Action<Promotion> callback)
        {
            // The parse is case-sensitive; an unmatched string leaves type at the enum's default
            // instead of throwing, and the return value is ignored.
            Enum.TryParse(seamPromotion.action.type, out ActionType type);

            var images = new Dictionary<ImageType, UnityEngine.Texture2D>();
            var imageUrls = new List<string>();

            string tagMock = "STORE";
            ImageType[] imageTypes = _imageTypesByTag[tagMock];
            foreach (var imageType in imageTypes)
            {
                // A missing image type, or a model with null images, adds an empty string so the
                // URL list stays index-aligned with imageTypes; for id1 only BUTTON is empty, and
                // for id2 all four are.
                string url = string.Empty;
                if (seamPromotion.images != null && seamPromotion.images.TryGetValue(imageType.ToString(), out var imageUrl))
                {
                    url = (string) imageUrl;
                }

                imageUrls.Add(url);
            }

            _imageLoadingService.DownloadImages(imageUrls, ImageFolderName, texturesByUrl =>
            {
                for (int i = 0; i < imageUrls.Count; i++)
                {
                    // Pairs each URL back to its type by index; a URL with no texture leaves tex
                    // at its default, so that type maps to null.
                    texturesByUrl.TryGetValue(imageUrls[i], out UnityEngine.Texture2D tex);
                    images[imageTypes[i]] = tex;
                }

                // The textures now live only in images; the lookup and the URL list are emptied
                // after copying.
                texturesByUrl.Clear();
                imageUrls.Clear();
                
                callback?.Invoke(new Promotion(seamPromotion._id,
                    seamPromotion.enabled,
                    seamPromotion.priority,
                    seamPromotion.from,
                    seamPromotion.to,
                    new PromoAction(type,
                        seamPromotion.action.value),
                    images, tagMock));
            }, true);
        }

        /// <summary>
        /// Disposes all current timer refreshing promotions state.
        /// </summary>
        public void OnUserLogout()
        {
            // Stops only the pending timer; _earliestToEnd and Promotions are left as they are.
            _timer?.Dispose();
        }

        /// <summary>
        /// Recomputes _earliestToEnd by a linear scan, where the strict comparison keeps the first
        /// of equal end times, then arms a timer and raises PromosUpdated. An empty list clears the
        /// state and returns without raising the event.
        /// </summary>
        private void OnPromosUpdated()
        {
            _timer?.Dispose();
            _earliestToEnd = null;

            if (Promotions.Count == 0)
            {
                return;
            }

            _earliestToEnd = Promotions[0];

            for (int i = 1; i < Promotions.Count; ++i)
            {
                if (Promotions[i].To < _earliestToEnd.To)
                {
                    _earliestToEnd = Promotions[i];
                }
            }

            SetTimer();
            PromosUpdated?.Invoke();
        }

        /// <summary>
        /// The tick value is ignored. Removes every promotion whose To has passed, firing
        /// PromoEnded before each removal, then recomputes. At 10 s, id1 is removed with "id1"
        /// reported, and id2 becomes earliest with about 15 s left.
        /// </summary>
        private void OnTimerExpires(long value)
        {
            _timer?.Dispose();

            for (int i = 0; i < Promotions.Count;)
            {
                // The index advances only when nothing was removed, because RemoveAt shifts the
                // next element into slot i.
                if (Promotions[i].To <= DateTime.UtcNow)
                {
                    PromoEnded?.Invoke(Promotions[i].Id);
                    Promotions.RemoveAt(i);
                }
                else
                {
                    ++i;
                }
            }

            OnPromosUpdated();
        }

        /// <summary>
        /// Any focus change disposes the timer, so nothing expires while unfocused. On regaining
        /// focus, an overdue earliest promotion is processed at once; otherwise a fresh timer is
        /// computed from the current time.
        /// </summary>
        private void OnAppFocus(bool hasFocus)
        {
            _timer?.Dispose();

            if (hasFocus && _earliestToEnd != null)
            {
                if (_earliestToEnd.To <= DateTime.UtcNow)
                {
                    OnTimerExpires(0);
                }
                else
                {
                    SetTimer();
                }
            }
        }

        /// <summary>
        /// Requires _earliestToEnd to be non-null; OnPromosUpdated returns early on an empty list
        /// and OnAppFocus checks for null. A remainder over 30 days gets a 30-day timer that only
        /// recomputes; a shorter one waits exactly until To and then expires promotions.
        /// </summary>
        private void SetTimer()
        {
            var diff = _earliestToEnd.To - DateTime.UtcNow;
            var minimumRefreshTime = TimeSpan.FromDays(RefreshTimeInDays).TotalMilliseconds;

            if (diff.TotalMilliseconds > minimumRefreshTime)
            {
                /* on really big timespans we opt-out to low precition calculations with 30-ish days interval to
                 * update promos, but there are no reason to update them if they are valid already, end check will still
                 * perform well.
                 */
                _timer = Observable.Timer(TimeSpan.FromMilliseconds(minimumRefreshTime), Scheduler.ThreadPool)
                    .ObserveOnMainThread()
                    .Subscribe(
                        _ =>
                        {
                            // Nothing is removed here; recomputing re-arms from the same earliest
                            // promotion with a smaller remainder.
                            OnPromosUpdated();
                        }
                    );
            }
            else
            {
                // The wait runs on the thread pool, then switches to the main thread, so
                // OnTimerExpires changes Promotions and raises events on the Unity main thread.
                _timer = Observable.Timer(diff, Scheduler.ThreadPool)
                    .ObserveOnMainThread()
                    .Subscribe(OnTimerExpires);
            }
        }
    }
}
