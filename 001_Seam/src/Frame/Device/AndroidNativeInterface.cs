/*
 * Implements the native-interface contract for Android by forwarding almost every call and
 * property to the static DeviceInfoAndroidWrapper, so values such as the user id, session token,
 * guest-mode flag and seed are read and written on the native side rather than held in this
 * object. The only local state is the system-info dictionary, which is built from the wrapper's
 * JSON on first read and then reused. Apple sign-in members and the legacy-user checks have no
 * Android backing: getters return false or empty strings, and setters discard the value. The
 * guest-mode helpers go through the virtual GuestModeEnabled and GuestModeSeed properties, so a
 * subclass override also changes how those helpers behave.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Frame.Device
{
    public class AndroidNativeInterface : INativeInterface
    {
        private IDictionary<string, object> systemInfo;
        public IDictionary<string, object> SystemInfo
        {
            get
            {
                // The JSON is fetched once from the wrapper, logged, and parsed into a
                // string-keyed dictionary whose values keep Json.NET's own types. If parsing
                // yields null, the next read repeats the fetch.
                if (systemInfo == null)
                {
                    string json = DeviceInfoAndroidWrapper.SystemInfo;
                    Debug.Log(string.Format("Android System Info: {0}", json));
                    systemInfo = JsonConvert.DeserializeObject<IDictionary<string, object>>(json);
                }
                return systemInfo;
            }
        }

        const string STORE_CLASS = "GooglePlatformStore";

        public void ShowAlert(string title, string body, string buttonText)
        {
            DeviceInfoAndroidWrapper.ShowAlert(title, body, buttonText);
        }

        /// <summary>
        /// Virtual so that a platform-specific subclass can supply a real answer; this Android base
        /// always reports false.
        /// </summary>
        public virtual bool IsLegacyUser(bool usingFb)
        {
            return false;
        }

        public virtual bool HasAcceptedLegacyLegal(string documentName)
        {
            return false;
        }

        public ulong GetFreeDiskspace(string filePath)
        {
            return DeviceInfoAndroidWrapper.GetFreeDiskspace(filePath);
        }

        public void OnAddToCache(string filePath)
        {
            // Only needed for iOS platform
        }

        public bool ShouldEnableGuestMode() { return false; }
        public virtual bool GuestModeEnabled {
            get { return DeviceInfoAndroidWrapper.GuestModeEnabled; }
            set { DeviceInfoAndroidWrapper.GuestModeEnabled = value; }
        }
        /// <summary>
        /// Writes through the virtual property, so the flag lands in the wrapper unless a subclass
        /// redirects it.
        /// </summary>
        public void EnableGuestMode() { GuestModeEnabled = true; }
        public string Referrer
        {
            get { return DeviceInfoAndroidWrapper.Referrer; }
        }
        public string getInstalledPackages(string separatedBy) { return DeviceInfoAndroidWrapper.GetInstalledPackages(separatedBy); }

        public string SEAMUserId
        {
            get { 
                return DeviceInfoAndroidWrapper.SEAMUserId; 
            }
            set {
                DeviceInfoAndroidWrapper.SEAMUserId = value; 
            }
        }

        public string SEAMSessionToken
        {
            get { 
                return DeviceInfoAndroidWrapper.SEAMSessionToken; 
            }
            set {
                DeviceInfoAndroidWrapper.SEAMSessionToken = value; 
            }
        }

        public bool SEAMHasFacebook
        {
            get { 
                return DeviceInfoAndroidWrapper.SEAMHasFacebook; 
            }
            set { 
                DeviceInfoAndroidWrapper.SEAMHasFacebook = value; 
            }
        }
        /// <summary>
        /// Apple sign-in has no Android counterpart here: this property and the SEAMApple
        /// properties below return false or string.Empty, and their setters ignore the assigned
        /// value.
        /// </summary>
        public bool SEAMHasAppleSignIn
        {
            get
            {
                return false;
            }

            set
            {
                
            }
        }

        public string SEAMAppleUserId
        {
            get
            {
                return string.Empty;
            }

            set
            {
                
            }
        }

        public string SEAMAppleIdToken
        {
            get
            {
                return string.Empty;
            }

            set
            {
                
            }
        }

        public string SEAMAppleAuthCode
        {
            get
            {
                return string.Empty;
            }

            set
            {
                
            }
        }

        public string SEAMAppleDisplayName
        {
            get
            {
                return string.Empty;
            }

            set
            {
                
            }
        }

        public string SEAMAppleEmail
        {
            get
            {
                return string.Empty;
            }

            set
            {
                
            }
        }

        public void LaunchWebView(string url)
        {
            DeviceInfoAndroidWrapper.LaunchWebView(url);
        }

        /// <summary>
        /// The wrapper's value is cast to long? to fit the signature; this method itself never
        /// produces null.
        /// </summary>
        public long? GetRealMemoryUsed()
        {
            return (long?)DeviceInfoAndroidWrapper.RealMemoryUsed;
        }

        /// <summary>
        /// Reports the older Facebook login path whenever guest mode is off; for example,
        /// GuestModeEnabled false gives true.
        /// </summary>
        public bool OldFacebookLogin()
        {
            return !GuestModeEnabled;
        }

        public bool IsExternalStorageGranted()
        {
            return DeviceInfoAndroidWrapper.IsExternalStorageGranted();
        }

        public bool IsExternalStorageDenied()
        {
            return DeviceInfoAndroidWrapper.IsExternalStorageDenied();
        }

        public void RequestExternalStorage()
        {
            DeviceInfoAndroidWrapper.RequestExternalStorage();
        }

        public void OpenAppSettings()
        {
            DeviceInfoAndroidWrapper.OpenAppSettings();
        }

        public virtual string GuestModeSeed
        {
            get { return DeviceInfoAndroidWrapper.GuestModeSeed; }
            set { DeviceInfoAndroidWrapper.GuestModeSeed = value; }
        }

        /// <summary>
        /// Clears the seed by storing string.Empty through the virtual GuestModeSeed setter.
        /// </summary>
        public void ResetGuestModeSeed() { GuestModeSeed = string.Empty; }

        const string SEAM_IS_BOOTSTRAPPED = "seam.is.bootstrapped";

        /// <summary>
        /// Persisted through the wrapper's shared-preference boolean calls under
        /// SEAM_IS_BOOTSTRAPPED, so the flag is not held by this object; the getter and setter must
        /// use the same key.
        /// </summary>
        public bool SeamHasBeenBootstrapped {
            get { return DeviceInfoAndroidWrapper.GetSharedPreferenceBoolean(SEAM_IS_BOOTSTRAPPED); }
            set { DeviceInfoAndroidWrapper.SetSharedPreferenceBoolean(SEAM_IS_BOOTSTRAPPED, value); }
        }
    }
}
