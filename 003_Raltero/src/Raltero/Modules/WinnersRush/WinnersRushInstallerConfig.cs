/*
 * Inspector settings handed to WinnersRushService by the installer: widget ids, update rate in
 * milliseconds, unlock level, image folder and storage key names.
 */
using System;

namespace Raltero.Modules.WinnersRush
{
    [Serializable]
    public class WinnersRushInstallerConfig
    {
        public string RightWidgetId;
        public string LeftWidgetId;
        public int UpdateRateInMs;
        public int UnlockLevel;
        public string ImageFolderName;
        public string LastResultsCountKey;
        public string FirstWinnersRushIdKey;
        public string TierKey;
        public string TierPlusKey;
    }
}
