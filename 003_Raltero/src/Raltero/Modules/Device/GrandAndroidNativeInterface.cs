/*
 * Android native interface that points the device-info wrapper at a custom preferences file and
 * answers legacy-user questions from stored IDs and guest-mode state.
 */
using Frame.Device;
using UnityEngine;

namespace Raltero.Modules.Device {
    public class GrandAndroidNativeInterface : AndroidNativeInterface
    {
        private const string CustomPreferencesFileName = "IxnoLioPreferences";

        private const string LAST_GUEST_ID_KEY = "LAST_GUEST_ID";
        private const string LAST_FB_ID_KEY = "LAST_FB_ID";

        public GrandAndroidNativeInterface()
        {
            DeviceInfoAndroidWrapper.CustomPreferencesFileName = CustomPreferencesFileName;
        }
        
        public override bool HasAcceptedLegacyLegal(string documentName)
        {
            var hasAcceptedLegacyLegal = false;
            if (documentName == "GDPR" || documentName == "ToS")
            {
                // Only the GDPR and ToS documents count, and only when a guest or Facebook ID was
                // saved earlier; any other document name returns false.
                hasAcceptedLegacyLegal = !(string.IsNullOrEmpty(PlayerPrefs.GetString(LAST_GUEST_ID_KEY))
                                           && string.IsNullOrEmpty(PlayerPrefs.GetString(LAST_FB_ID_KEY)));
            }
            return hasAcceptedLegacyLegal;
        }

        public override bool IsLegacyUser(bool usingFb)
        {
            // True when a guest seed exists and usingFb differs from GuestModeEnabled, e.g.
            // usingFb false while guest mode is enabled.
            return !string.IsNullOrEmpty(GuestModeSeed) && (usingFb == GuestModeEnabled) == false;
        }
    }
}
