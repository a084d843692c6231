using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Frame.AssetLoading;
using Frame.Authentication;
using Frame.FeatureConfig;
using Frame.Purchases;
using Frame.ScreenManagement;
using Frame.Utils;
using JetBrains.Annotations;
using Newtonsoft.Json;
using SwrveUnity.Messaging;
using Zenject;
using Debug = UnityEngine.Debug;
using IUserService = Frame.Authentication.IUserService;
using Raltero.Modules.Analytics;
using Raltero.Modules.Messaging;

namespace Raltero.Modules.Messaging.Announcements
{
    /// <summary>
    /// Manages downloading, getting and showing informational campaigns that can belong to a couple of promotions
    /// </summary>
    public class AnnouncementService : Feature, IAnnouncementService
    {
        private IMessagingService _messagingService;
        private IImageLoadingService _imageLoadingService;
        private IPromotionService _promotionService;
        private IPopupService _popupService;
        private IScreenModel _screenModel;
        private SignalBus _bus;
        private CoroutineProxy _coroutineProxy;
        
        [CanBeNull]
        private List<AnnouncementModel> _announcements = new List<AnnouncementModel>();
        
        // Feature Params
        private const string AnnouncementTrigger = "Announcement";
        private const string BackgroundButtonKey = "Background";
        private const string ImageCacheFolder = "Announcements";
        private string _announcemenCarouselPrefab;
        
        #region Initialize Methods

        [Inject]
        private void Init(IMessagingService messagingService, IImageLoadingService imageLoadingService, IPromotionService promotionService, IPopupService popupService, IScreenModel screenModel, SignalBus bus, CoroutineProxy coroutineProxy, string featureKey, string announcementCarouselPrefab)
        {
            _messagingService = messagingService;
            _imageLoadingService = imageLoadingService;
            _promotionService = promotionService;
            _announcemenCarouselPrefab = announcementCarouselPrefab;
            _popupService = popupService;
            _screenModel = screenModel;
            _bus = bus;
            _coroutineProxy = coroutineProxy;
            IsActiveKey = featureKey;

            // The handler is never unsubscribed, so it stays attached for the lifetime of the
            // messaging service.
            _messagingService.DelayedCampaignsCompleted += DelayedCampaignsDownloaded;
        }

        /// <summary>
        /// If campaigns are delayed then try to get announcements once they are downloaded.
        /// </summary>
        private void DelayedCampaignsDownloaded()
        {
            Debug.Log($"{nameof(AnnouncementService)}. Announcement campaigns loaded after an initialization delay");
            // Unlike the public LoadAnnouncements, this appends to the current list instead of
            // replacing it. Distinct drops entries already present, then the list is re-sorted by
            // priority.
            _coroutineProxy.StartCoroutine(LoadAnnouncements(a => 
            { 
                Debug.Log($"{nameof(AnnouncementService)}. Jumbotron images downloaded after an initialization delay");
                if(a != null)
                {
                    _announcements.AddRange(a);
                    _announcements = _announcements.Distinct().OrderBy(t => t.Priority).ToList();
                }

                // Listeners are only notified when the late load actually produced announcements.
                // A null or empty result stays silent.
                if(a != null && a.Count > 0)
                {
                    DelayedInitializationEvent?.Invoke();
                }
            }));
        }

        #endregion

        /// <summary>
        /// Announcements can be obtained only when the feature is active and Swrve IAm messages are active
        /// </summary>
        private bool CanObtainAnnouncements => IsActive && (_messagingService as Feature).IsActive;

        /// <summary>
        /// Gets the number of unread announcements
        /// </summary>
        public int AnnouncementCount
        {
            get
            {
                if(!CanObtainAnnouncements)
                {
                    return 0;
                }

                return _announcements.Count;
            }
        }

        #region IAnnouncementService implemenation

        /// <summary>
        /// Save te list of available announcements in cache
        /// </summary>
        /// <param name="onComplete">On download completed callback</param>
        public void LoadAnnouncements(Action onComplete)
        {
            // The list is replaced before the download starts, so until the callback runs, readers
            // see an empty list rather than stale entries.
            _announcements = new List<AnnouncementModel>();
            _coroutineProxy.StartCoroutine(LoadAnnouncements(a =>
            {
                if(a != null)
                {
                    _announcements.AddRange(a);

                    // Sort announcemnts by priority (highest priority is the smallest priority number)
                    _announcements = _announcements.OrderBy(t => t.Priority).ToList();
                }

                // onComplete also runs when announcements cannot be obtained; in that case the
                // list is left empty.
                onComplete?.Invoke();
            }));
        }

        /// <summary>
        /// Load the list of available announcements
        /// </summary>
        /// <returns>Iterator</returns>
        private IEnumerator LoadAnnouncements(Action<List<AnnouncementModel>> onComplete)
        {
            if(!CanObtainAnnouncements)
            {
                onComplete?.Invoke(null);
                yield break;
            }

            List<AnnouncementModel> announcementList = new List<AnnouncementModel>();
            List<string> images = new List<string>();

            // Campaigns are only scanned while in-app messages are active. Otherwise the result is
            // an empty list, not null.
            if(_messagingService.IsIamActive && ((Feature)_messagingService).IsActive)
            {
                // Check valid campaigns for this feature looking for announcement triggers
                foreach(SwrveBaseCampaign camp in SwrveComponent.Instance.SDK.GetCampaigns())
                {
                    // Only campaigns with an "Announcement" trigger are considered. Campaigns with
                    // other triggers are skipped silently, without a fail signal.
                    SwrveTrigger trigger = camp.GetTriggers().FirstOrDefault(t => t.GetEventName() == AnnouncementTrigger);
                    if(trigger != null)
                    {
                        if(camp.AreAssetsReady())
                        {
                            // Only the first message's landscape format is used. The cast assumes
                            // every triggered campaign is a messages campaign.
                            SwrveMessageFormat format = (camp as SwrveMessagesCampaign).Messages[0].GetFormat(SwrveOrientation.Landscape);

                            // Get campaign data from the payload associated to the background image (to be able to get its endDate). Use Payload button
                            string template = format.Buttons.FirstOrDefault(b => b.Name == BackgroundButtonKey)?.Action;
                            AnnouncementDataModel dataModel = null;
                            try
                            {
                                // A payload that does not parse is reported through
                                // AnnouncementConfigFailSignal and the campaign is skipped, so one
                                // bad campaign does not stop the rest.
                                dataModel = JsonConvert.DeserializeObject<AnnouncementDataModel>(template);
                            }
                            catch(Exception)
                            {
                                Debug.LogError($"{nameof(AnnouncementService)}: Unable to setup announcement campaign {camp.Id} because the payload associated to the background image is wrong");
                                _bus.Fire(new AnnouncementConfigFailSignal() { CampaignId = camp.Id, uiElement = "wrong_jumbotron_data"});
                                dataModel = null;
                            }

                            if(dataModel != null)
                            {
                                AnnouncementModel model = new AnnouncementModel(dataModel);
                                // Without a promotion id, the campaign's own dates bound
                                // visibility and no timer is shown.
                                if(string.IsNullOrEmpty(dataModel.promotion))
                                {
                                    model.StartDate = camp.StartDate.ToUniversalTime();
                                    model.EndDate = camp.EndDate.ToUniversalTime();
                                }
                                else
                                {
                                    Promotion promo = _promotionService.Promotions.FirstOrDefault(t => t.Id == dataModel.promotion);
                                    if(promo != null && promo.Enabled)
                                    {
                                        model.StartDate = promo.From.ToUniversalTime();
                                        model.EndDate = promo.To.ToUniversalTime();
                                        model.ShowTimer = true;
                                    }
                                    else
                                    {
                                        // An unknown or disabled promotion makes the announcement
                                        // visible at any time, with no countdown.
                                        model.StartDate = DateTime.MinValue;
                                        model.EndDate = DateTime.MaxValue;
                                        model.ShowTimer = false;
                                    }
                                }

                                model.MessageFormat = format;
                                announcementList.Add(model);

                                // images is filled in the same order as announcementList, but
                                // results are matched by image key, not by position.
                                images.Add(dataModel.image);
                            }
                        }
                        else
                        {
                            Debug.LogError($"{nameof(AnnouncementService)}: Unable to setup campaign {camp.Id} because not all the resources are downloaded");
                            _bus.Fire(new AnnouncementConfigFailSignal() { CampaignId = camp.Id, uiElement = "campaign_resources"});
                        }
                    }
                }
            }

            // Sort announcements taking into account their priority
            announcementList = announcementList.OrderBy(t => t.Priority).ToList();

            // The download is only started when at least one image is needed. Otherwise the
            // callback runs synchronously with the, possibly empty, list.
            if(images.Count > 0)
            {
                // Download the background images related to the announcements
                _imageLoadingService.DownloadImages(images, ImageCacheFolder, text =>
                {
                    foreach(AnnouncementModel model in announcementList)
                    {
                        text.TryGetValue(model.Image, out var result);
                        model.Texture = result;
                        // Models whose image failed to load stay in the list with a null Texture.
                        // Every getter filters them out, so they are never shown.
                        if(result == null)
                        {
                            Debug.LogError($"{nameof(AnnouncementService)}: Unable to setup announcement image for campaign {model.MessageFormat.Message.Campaign.Id}");
                            _bus.Fire(new AnnouncementConfigFailSignal() { CampaignId = model.MessageFormat.Message.Campaign.Id, uiElement = "jumbotron_image"});
                        }
                    }

                    onComplete?.Invoke(announcementList);
                }, true);
            }
            else
            {
                onComplete?.Invoke(announcementList);
            }
        }
        #endregion
        
        #region IAnnouncementManager implementation

        /// <summary>
        /// Get the first active announcement to show in the lobby promotions banner.
        /// To be valid the announcement also should have loaded the background image
        /// </summary>
        /// <returns>The announcement to show</returns>
        public AnnouncementModel GetFirstAnnouncement()
        {
            if(!CanObtainAnnouncements)
            {
                return null;
            }

            if(_announcements == null || _announcements.Count == 0)
            {
                return null;
            }

            DateTime now = DateTime.UtcNow;
            // A valid entry must have started (StartDate inclusive), not yet ended (EndDate
            // exclusive) and have a texture. Because the list is priority-sorted, this returns the
            // highest-priority valid entry.
            return _announcements.FirstOrDefault(t => now >= t.StartDate && now < t.EndDate && t.Texture != null);
        }
        
        /// <summary>
        /// Gets the next campaign in the list to show in the promotions banner. Normally the parameter currentAnnouncement is the first
        /// announcement in the list which is being shown at this moment
        /// </summary>
        /// <returns>The announcement to show</returns>
        public AnnouncementModel GetNextAnnouncement(AnnouncementModel currentAnnouncement)
        {
            if(!CanObtainAnnouncements)
            {
                return null;
            }

            // Search for the next announcement after the current one    
            int currentIndex = _announcements.IndexOf(currentAnnouncement);
            AnnouncementModel announcement = null;
            DateTime now = DateTime.UtcNow;
            // The search wraps around. With 4 entries and current index 2, indexes 3, then 0, 1, 2
            // are tried, so the current one is returned again if it is the only valid entry.
            for(int i = currentIndex+1; i < _announcements.Count; i++)
            {
                if(now >= _announcements[i].StartDate && now < _announcements[i].EndDate && _announcements[i].Texture != null)
                {
                    announcement = _announcements[i];
                    break;
                }
            }

            // Search for any announcement before the current one (if not found before)
            if(announcement == null)
            {
                for(int i = 0; i <= currentIndex; i++)
                {
                    if(now >= _announcements[i].StartDate && now < _announcements[i].EndDate && _announcements[i].Texture != null)
                    {
                        announcement = _announcements[i];
                        break;
                    }
                }
            }

            return announcement;
        }
        
        /// <summary>
        /// Gets all available announcements that are in date in order to show them in the announcement carousel
        /// </summary>
        /// <returns>List of valid announcements</returns>
        private List<AnnouncementModel> GetAllValidAnnouncements()
        {
            DateTime now = DateTime.UtcNow;
            return _announcements.FindAll(t => now >= t.StartDate && now < t.EndDate && t.Texture != null).ToList();
        }
        #endregion
        
        #region IAnnoucementShower implementation

        /// <summary>
        /// Shows the current valid announcements
        /// </summary>
        /// <param name="firstAnnouncement">Announcement to choose as the first selected</param>
        public void ShowAnnouncements(AnnouncementModel firstAnnouncement)
        {
            if(!CanObtainAnnouncements)
            {
                return;
            }

            AnnouncementCarouselParameters parameters = new AnnouncementCarouselParameters();

            parameters.UICamera = _screenModel.RenderCamera;
            parameters.Announcements = GetAllValidAnnouncements();
            // The index is taken in the filtered list, not in _announcements. An expired or
            // unknown first announcement falls back to index 0.
            parameters.FirstAnnouncement = parameters.Announcements.IndexOf(firstAnnouncement);
            parameters.OnCloseCallback = AnnouncementsClosed;
            if(parameters.FirstAnnouncement < 0)
            {
                parameters.FirstAnnouncement = 0;
            }

            _popupService.ShowModalScreen(_announcemenCarouselPrefab, false, parameters, null, true, true);
        }

        /// <summary>
        /// Informs Swrve that the announcement has been shown in the lobby banner
        /// </summary>
        /// <param name="announcement">The announcement itself</param>
        public void LogAnnouncementShown(AnnouncementModel announcement)
        {
            SwrveComponent.Instance.SDK.MessageWasShownToUser(announcement.MessageFormat);
        }

        /// <summary>
        /// Called when the announcement screen has been closed
        /// </summary>
        private void AnnouncementsClosed()
        {
            // When the carousel closes, an in-app event is fired. AnnouncementsClosedEvent is
            // raised only once that event completes, whatever its status.
            _messagingService.TriggerInappEvent("Lobby.Announcements.Closed", null, true, new[] { "Dashboard_screen" }, TriggerEventExecution.Always, 0, TriggerAnnouncementsCompleted);            
        }
        
        /// <summary>
        /// Announcements IAM triggered complete method
        /// </summary>
        /// <param name="status">Closed or not</param>
        private void TriggerAnnouncementsCompleted(InAppCompleteStatus status)
        {
            AnnouncementsClosedEvent?.Invoke();
        }

        #endregion

        /// <summary>
        /// Invoked when the announcements are closed
        /// </summary>
        public event Action AnnouncementsClosedEvent;
        
        /// <summary>
        /// Invoked when it's notified a delayed initializaiton is completed
        /// </summary>
        public event Action DelayedInitializationEvent;
    }
}
