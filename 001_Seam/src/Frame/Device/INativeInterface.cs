/*
 * Bridge to platform-native state and features: system info, guest mode with a resettable seed,
 * and read-write SEAM user, session and Apple sign-in values. It also covers disk and memory
 * queries, a web view, alerts, legacy-user and legal checks, and external storage permission.
 */
using System;
using System.Collections.Generic;

namespace Frame.Device
{
	public interface INativeInterface
	{
        IDictionary<string, object> SystemInfo { get; }
        bool ShouldEnableGuestMode();
        bool GuestModeEnabled { get; set; }
        void EnableGuestMode();
        string Referrer { get; }
        string SEAMUserId { get; set; }
        string SEAMSessionToken { get; set; }
        bool SEAMHasFacebook { get; set; }
        bool SEAMHasAppleSignIn { get; set; }
        string SEAMAppleUserId { get; set; }
        string SEAMAppleIdToken { get; set; }
        string SEAMAppleAuthCode { get; set; }
        string SEAMAppleDisplayName { get; set; }
        string SEAMAppleEmail { get; set; }
        bool SeamHasBeenBootstrapped { get; set; }
        string GuestModeSeed { get; set; }
        void ResetGuestModeSeed();
        ulong GetFreeDiskspace(string filePath);
        /// <summary>
        /// The return value is nullable, so callers must handle null.
        /// </summary>
        Nullable<long> GetRealMemoryUsed();
        void LaunchWebView(string url);
        void OnAddToCache(string filePath);
        void ShowAlert(string title, string body, string buttonText);
        /// <summary>
        /// usingFb defaults to false.
        /// </summary>
        bool IsLegacyUser(bool usingFb = false);
        bool HasAcceptedLegacyLegal(string documentName);
        /// <summary>
        /// Granted and denied are two separate queries, not one flag.
        /// </summary>
        bool IsExternalStorageGranted();
        bool IsExternalStorageDenied();
        void RequestExternalStorage();
        void OpenAppSettings();
	}
}
