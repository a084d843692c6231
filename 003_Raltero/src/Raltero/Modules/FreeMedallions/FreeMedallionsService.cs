/*
 * Decides where a daily free medallion can be collected and redeems it. LoadConfiguration reads
 * the feature-config list into a dictionary keyed by location, plus the FTUE gift id. The
 * availability checks require the "mmFirstEntry" FTUE and machine level 1 or more, and offer only
 * the FTUE location until the "mmFreeSublobbyMedallion" FTUE is done. After that FTUE, a location
 * needs a config dated today in UTC and must not be in today's claimed list in the user profile.
 * ConsumeMedallion redeems the matching gift, writes today's date and the extended claimed list
 * back to the profile, then reports token and medallion amounts.
 */
using Frame.Authentication;
using Frame.FeatureConfig;
using Raltero.Services.DeepLinks;
using System;
using System.Collections.Generic;
using Raltero.Modules.Gift;
using Raltero.Modules.Games;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.MillionaireMachine;
using System.Globalization;
using System.Linq;
using Raltero.Modules.Rewards;
using Raltero.Modules.HostNotifications;

namespace Raltero.Modules.FreeMedallions
{
    public class FreeMedallionsService : IFreeMedallionsService
    {
        private readonly IFeatureConfigModel _featureConfigModel;
        private readonly IUserModel _userModel;
        private readonly IAuthenticationService _authenticationService;
        private readonly IGiftService _giftService;
        private readonly IGrandUser _grandUser;
        private readonly IMillionaireMachineModel _mmModel;
        private readonly GameConfigurationHelper _gameConfigHelper;
        private readonly IHostNotificationsService _hostNotificationsService;

        private readonly string _configKey;
        private readonly string _lastCollectionDateKey;
        private readonly string _locationsClaimedKey;
        private readonly string _ftueGiftIdKey;
        private readonly string _notificationKey;
        private readonly string _ftueLocationName;

        /// <summary>
        /// Gift redeemed on the FTUE path; set only by LoadConfiguration.
        /// </summary>
        private string _ftueGiftId;

        private List<GameMachineRewardProduct> _machines;

        /// <summary>
        /// Empty until LoadConfiguration succeeds, so every post-FTUE lookup fails before then.
        /// </summary>
        private Dictionary<string, FreeMedallionConfig> _freeMedallionConfigs = new();

        /// <summary>
        /// UTC midnight today; every date check compares UTC calendar days rather than times.
        /// </summary>
        private DateTime Today => DateTime.UtcNow.Date;

        public FreeMedallionsService(FreeMedallionsServiceConfig freeMedallionServiceConfig,
            IFeatureConfigModel featureConfigModel,
            IUserModel userModel,
            IAuthenticationService authenticationService,
            IGiftService giftService,
            IGrandUser grandUser,
            IMillionaireMachineModel mmModel,
            GameConfigurationHelper gameConfigHelper,
            IHostNotificationsService hostNotificationsService)
        {
            _featureConfigModel = featureConfigModel;
            _configKey = freeMedallionServiceConfig.ConfigKey;
            _userModel = userModel;
            _lastCollectionDateKey = freeMedallionServiceConfig.LastCollectionDateKey;
            _locationsClaimedKey = freeMedallionServiceConfig.LocationsClaimedKey;
            _authenticationService = authenticationService;
            _giftService = giftService;
            _grandUser = grandUser;
            _mmModel = mmModel;
            _ftueGiftIdKey = freeMedallionServiceConfig.FtueGiftIdKey;
            _gameConfigHelper = gameConfigHelper;
            _hostNotificationsService = hostNotificationsService;
            _notificationKey = freeMedallionServiceConfig.NotificationKey;
            _ftueLocationName = freeMedallionServiceConfig.FtueLocationName;
        }

        public void LoadConfiguration()
        {
            // On a failed lookup the previous dictionary and FTUE gift id are kept.
            if (!_featureConfigModel.TryGetConfigValueAsType(_configKey, out FreeMedallionConfigsList configsList))
            {
                return;
            }

            // Location is the key, so two entries with the same location make ToDictionary throw
            // before the field is replaced.
            _freeMedallionConfigs = configsList.ToDictionary(config => config.Location, config => config);

            _featureConfigModel.TryGetConfigValueAsString(_ftueGiftIdKey, out _ftueGiftId);
        }

        public bool AnyFreeMedallionAvailable(out string locationName)
        {
            locationName = string.Empty;

            // Same gate as HasFreeMedallion, so both methods agree on whether the feature is open
            // at all.
            if (!_grandUser.IsFTUEComplete("mmFirstEntry") || _mmModel.MachineLevel < 1)
            {
                return false;
            }            

            // Before the medallion FTUE, the FTUE location is reported without consulting the
            // configs.
            if (!_grandUser.IsFTUEComplete("mmFreeSublobbyMedallion"))
            {
                locationName = _ftueLocationName;
                return true;
            }

            // Takes the first machine in MachineConfigs order whose GameId has a medallion, but
            // reports its GameName as the location.
            GameMachineRewardProduct machine = _gameConfigHelper.MachineConfigs.Find(machine => HasFreeMedallion(machine.GameId));
            if (machine is null)
            {
                return false;
            }
            
            locationName = machine.GameName;
            return true;
        }

        public void ShowNotification(bool queued, string locationName)
        {
            if (queued)
            {
                // Notification type is Location only when the name matches the FTUE location,
                // otherwise Machine.
                _hostNotificationsService.AddPendingNotification(_notificationKey,
                    locationName == _ftueLocationName ? HostNotificationType.Location : HostNotificationType.Machine,
                    null,
                    null,
                    locationName);
                return;
            }

            _hostNotificationsService.ShowNotification(_notificationKey,
                locationName == _ftueLocationName ? HostNotificationType.Location : HostNotificationType.Machine,
                null,
                null,
                true,
                false,
                locationName);
        }

        public void RemoveNotification()
        {
            _hostNotificationsService.RemovePendingNotifications(new List<string> { _notificationKey });
        }

        public bool HasFreeMedallion(string location)
        {
            if(!_grandUser.IsFTUEComplete("mmFirstEntry") || _mmModel.MachineLevel < 1)
            {
                return false;
            }
            
            if (!_grandUser.IsFTUEComplete("mmFreeSublobbyMedallion"))
            {
                // Before that FTUE only "dond_slots" qualifies, whatever the configs say.
                return location == "dond_slots";
            }

            if(!_freeMedallionConfigs.TryGetValue(location, out FreeMedallionConfig config))
            {
                return false;
            }

            // The config must be dated today: an entry for the previous day fails even one minute
            // after UTC midnight.
            if (Today != config.Date.Date)
            {
                return false;
            }

            // Missing profile keys leave both values null.
            _userModel.User.Profile.TryGetValue(_lastCollectionDateKey, out object lastDateString);
            _userModel.User.Profile.TryGetValue(_locationsClaimedKey, out object locationsClaimed);

            // AdjustToUniversal turns the stored round-trip date back into UTC. A missing or
            // unparsable value leaves DateTime.MinValue, which never equals today, so the claimed
            // list is treated as stale.
            DateTime.TryParse(lastDateString?.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out DateTime lastProfileSavedDate);

            if (locationsClaimed != null &&
                Today == lastProfileSavedDate.Date &&
                locationsClaimed.ToString().Split(',').Contains(location))
            {
                return false;
            }

            return true;
        }

        public void ConsumeMedallion(string location, Action<long, int> onComplete, Action onError)
        {
            if (!_grandUser.IsFTUEComplete("mmFreeSublobbyMedallion"))
            {
                // The FTUE path ignores location and redeems the FTUE gift. It marks the FTUE
                // complete only after a successful redemption and does not touch the profile.
                _giftService.Redeem(_ftueGiftId,
                    gift =>
                    {
                        _grandUser.CompleteFTUE("mmFreeSublobbyMedallion");
                        onComplete?.Invoke(GetTokensAmount(gift), GetMedallionsAmount(gift));
                    },
                    (giftError, errorMessage) =>
                    {
                        onError?.Invoke();
                    });
                return;
            }

            // After the FTUE, a location without a loaded config fails immediately without
            // contacting the gift service.
            if (!_freeMedallionConfigs.TryGetValue(location, out FreeMedallionConfig config))
            {
                onError?.Invoke();
                return;
            }

            _userModel.User.Profile.TryGetValue(_lastCollectionDateKey, out object lastDateString);
            _userModel.User.Profile.TryGetValue(_locationsClaimedKey, out object locationsClaimed);

            // Parsed before redemption and used inside the callback to decide whether the stored
            // list belongs to today.
            DateTime.TryParse(lastDateString?.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out DateTime lastProfileConfigDate);

            _giftService.Redeem(config.GiftId,
                (gift) =>
                {
                    string currentLocationsClaimed = locationsClaimed?.ToString();
                    // A list stored on an earlier day is discarded, so claims never carry over to
                    // the next day.
                    if(Today != lastProfileConfigDate.Date)
                    {
                        currentLocationsClaimed = string.Empty;
                    }

                    // The location is prepended. The first claim of a day for "a" stores "a,", and
                    // a later claim for "b" stores "b,a,".
                    Dictionary<string, object> dictionary = new()
                    {
                        { _lastCollectionDateKey, Today.ToString("o") },
                        { _locationsClaimedKey, location + "," + currentLocationsClaimed }
                    };
                    
                    // onComplete runs only after the profile update succeeds; a profile failure
                    // goes straight to onError.
                    _authenticationService.UpdateProfile(_userModel,
                        dictionary,
                        () =>
                        {
                            onComplete?.Invoke(GetTokensAmount(gift), GetMedallionsAmount(gift));
                        },
                        onError);
                },
                (giftError, errorMessage) =>
                {
                    onError?.Invoke();
                });
        }

        private long GetTokensAmount(DeeplinkGiftDTO gift)
        {
            long amount = 0;
            if (gift.Type == "token")
            {
                // Only token gifts yield a token amount, and a missing Amount counts as zero.
                amount = gift.Amount ?? 0;
            }
            return amount;
        }

        private int GetMedallionsAmount(DeeplinkGiftDTO gift)
        {
            int amount = 0;
            if (gift.Type == "medallion")
            {
                // Only medallion gifts yield a medallion amount, so at most one of the two amounts
                // reported is non-zero.
                amount = gift.Amount ?? 0;
            }
            return amount;
        }
    }
}
