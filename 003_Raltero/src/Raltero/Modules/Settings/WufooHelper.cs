/*
 * Builds prefilled Wufoo form URLs from device, user and SEAM data and opens them with
 * Application.OpenURL. Init must run before any open method, because the three services it stores
 * fill the templates. The feedback and privacy links fill a fixed template by position; the
 * privacy link picks the GDPR form for EU users and the data consent form otherwise. The bootstrap
 * help link parses a SEAM response JSON into fields and a transaction label, and URL-escapes those
 * values before substituting them.
 */
using Frame.Device;
using Frame.Legal;
using Frame.Logger;
using Seam.SDK.Utils.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Settings
{
    public class WufooHelper : IWufooHelper 
    {
        IDeviceInfoService _deviceInfoService;
        INativeInterface _nativeInterface;
        ILegalService _legalService;
        
        [Inject]
        public void Init(IDeviceInfoService deviceInfoService, INativeInterface nativeInterface, ILegalService legalService)
        {
            _deviceInfoService = deviceInfoService;
            _nativeInterface = nativeInterface;
            _legalService = legalService;
        }
        
        /// <summary>
        /// String.Format fills each {n} slot by position, so the argument order in the callers must
        /// match these fields. For example, in the feedback form field12 takes the device model and
        /// field47 the app version.
        /// </summary>
        private static string urlFeedback = "https://your-account.wufoo.com/forms/FEEDBACK_FORM_ID/def/field12={0}&field42={1}&field44={2}&field45={3}&field47={4}";
        private static string urlPrivacyControlsGDPR = "https://your-account.wufoo.com/forms/GDPR_PRIVACY_FORM_ID/def/field55={0}&field46={1}&field47={2}&field53={3}&field52={4}";
        private static string urlPrivacyControlsDataConsent = "https://your-account.wufoo.com/forms/DATA_CONSENT_FORM_ID/def/field25={0}&field27={1}&field28={2}";
        private static string urlBootstrapHelp = "https://your-account.wufoo.com/forms/BOOTSTRAP_HELP_FORM_ID/def/field1={0}&field3={1}&field4={2}&field6={3}&field7={4}&field8={5}&field9={6}&field10={7}&field11={8}&field12={9}&field13={10}&field14={11}&field29={12}&field16={13}&field17={14}&field25={15}";
        
        public void OpenFeedbackUrl()
        {
            RalteroLog.LeaveBreadcrumbTrail();

            string _deviceModel = _deviceInfoService.GetDeviceInfo().Device;
            string _osVer = _deviceInfoService.GetDeviceInfo().OsVersion;

            // The SEAM user id and vendor id go in unescaped, unlike the device model, OS version
            // and app version.
            Application.OpenURL(String.Format(urlFeedback, UnityEngine.Networking.UnityWebRequest.EscapeURL(_deviceModel),
                UnityEngine.Networking.UnityWebRequest.EscapeURL(_osVer), _nativeInterface.SEAMUserId, GetVendorId(),UnityEngine.Networking.UnityWebRequest.EscapeURL(Application.version)));
        }
        
        public void OpenPrivacyControlsUrl()
        {
            RalteroLog.LeaveBreadcrumbTrail();
            
            // The GDPR template gets the vendor id twice, at {1} and {4}.
            Application.OpenURL(_legalService.IsEU() ? 
                String.Format(urlPrivacyControlsGDPR, _nativeInterface.SEAMUserId, GetVendorId(),
                    GetAdvertisingId(), Application.version,  GetVendorId()) : 
                String.Format(urlPrivacyControlsDataConsent, _nativeInterface.SEAMUserId, GetVendorId(),  Application.version));
        }
        
        public void OpenBootstrapHelpUrl(bool isLogin, string seamResponse)
        {
            // Example: isLogin false with a response holding a non-empty facebookId gives
            // "UPGRADE.FB". An empty or missing id gives "UPGRADE.GUEST". A null or unparseable
            // response leaves plain "UPGRADE".
            string transaction = isLogin ? "LOGIN" : "UPGRADE";
            object facebookId = null;
            object seamUserId = null;
            object deviceUserName = null;
            object silentId = null;
            object mesmoId = null;
            object action = null;
            object status = null;
            object errorMsg = null;
            object deviceHashCode = null;
            object UUID = null;

            try
            {
                IDictionary<string, object> response = JsonHelpers.Deserialize(seamResponse);
                
                if (response != null)
                {
                    response.TryGetValue("facebookId", out facebookId);
                
                    if ((facebookId != null) && (!string.IsNullOrEmpty(facebookId.ToString())))
                    {
                        transaction += ".FB";
                    }
                    else
                    {
                        transaction += ".GUEST";
                    }
                    
                    response.TryGetValue("seamUserId", out seamUserId);
                    response.TryGetValue("deviceUserName", out deviceUserName);
                    response.TryGetValue("silentId", out silentId);
                    response.TryGetValue("mesmoId", out mesmoId);
                    response.TryGetValue("action", out action);
                    response.TryGetValue("status", out status);
                    response.TryGetValue("errorMsg", out errorMsg);
                    // The response's "code" entry is sent as the device hash code.
                    response.TryGetValue("code", out deviceHashCode);
                    response.TryGetValue("UUID", out UUID);
                }
            }
            catch (Exception e)
            {
                // On a parse failure the other fields stay null and become empty strings through
                // EscapeValue, while errorMsg carries the exception text and the raw response.
                errorMsg = "An exception occurred. Exception message: " + e.Message + ". Seam Response: " + seamResponse;
            }

            string _deviceModel = _deviceInfoService.GetDeviceInfo().Device;
            string _osVer = _deviceInfoService.GetDeviceInfo().OsVersion;

            // Sixteen arguments fill {0} to {15} in order, and only transaction and
            // Application.version are not escaped. When errorMsg is null, the raw response is sent
            // in its place.
            Application.OpenURL(String.Format(urlBootstrapHelp, transaction, Application.version, EscapeValue(seamUserId), EscapeValue(facebookId), EscapeValue(_nativeInterface.GuestModeSeed), EscapeValue(deviceUserName), EscapeValue(mesmoId),
                UnityEngine.Networking.UnityWebRequest.EscapeURL(_deviceModel), UnityEngine.Networking.UnityWebRequest.EscapeURL(_osVer),
                EscapeValue(silentId), UnityEngine.Networking.UnityWebRequest.EscapeURL(action?.ToString() ?? String.Empty), UnityEngine.Networking.UnityWebRequest.EscapeURL(status?.ToString() ?? String.Empty),
                UnityEngine.Networking.UnityWebRequest.EscapeURL(errorMsg?.ToString() ?? seamResponse), EscapeValue(deviceHashCode), EscapeValue(GetAdvertisingId()), EscapeValue(UUID)));
        }

        private static string EscapeValue(object value)
        {
            // Null becomes an empty string, so a missing field leaves its form field blank instead
            // of throwing.
            return UnityEngine.Networking.UnityWebRequest.EscapeURL(value?.ToString() ?? String.Empty);
        }
        
        /// <summary>
        /// Both identifiers come from the Android fields of the device info, whatever the platform.
        /// </summary>
        private string GetVendorId()
        {
            return _deviceInfoService.GetDeviceInfo().AndroidId;
        }
        
        private string GetAdvertisingId()
        {
            return _deviceInfoService.GetDeviceInfo().AndroidAdvertisingId;
        }
    }
}
