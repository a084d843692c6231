/*
 * Read-only bundle of the keys the free-medallion service uses. It holds the feature-config keys
 * for the location list and the FTUE gift id, and the user-profile keys for the last collection
 * date and the claimed locations. It also holds the notification key and the FTUE location name,
 * which decides the notification type. The installer builds it once from inspector strings.
 */
namespace Raltero.Modules.FreeMedallions
{
    public class FreeMedallionsServiceConfig
    {
        public readonly string ConfigKey;
        public readonly string LastCollectionDateKey;
        public readonly string LocationsClaimedKey;
        public readonly string FtueGiftIdKey;
        public readonly string NotificationKey;
        public readonly string FtueLocationName;

        public FreeMedallionsServiceConfig(string configKey,
            string lastCollectionDateKey,
            string locationsClaimedKey,
            string ftueGiftIdKey,
            string notificationKey,
            string ftueLocationName)
        {
            ConfigKey = configKey;
            LastCollectionDateKey = lastCollectionDateKey;
            LocationsClaimedKey = locationsClaimedKey;
            FtueGiftIdKey = ftueGiftIdKey;
            NotificationKey = notificationKey;
            FtueLocationName = ftueLocationName;
        }
    }
}
