/*
 * Unity component that opens a configured popup when OpenPopup is called, gated by an optional
 * boolean feature flag. Zenject calls Init to supply the popup service and feature config, and
 * OpenPopup needs both. If the flag is on, or no flag key is set, the named modal screen is shown
 * with the serialized options and analytics trigger. Otherwise a "Feature not available." dialog
 * titled with the feature name is shown.
 */
using Frame.FeatureConfig;
using Frame.ScreenManagement;
using UnityEngine;
using Zenject;

namespace Frame.Utils
{
    public class OpenPopupProxy : MonoBehaviour
    {
        [SerializeField] private OpenPopupParams _popup;
        [SerializeField] private string _analyticsOpenTrigger;

        private IFeatureConfigModel _featureConfig;
        private IPopupService _popupService;

        [Inject]
        public void Init(IPopupService popupService,
            IFeatureConfigModel featureConfig)
        {
            _featureConfig = featureConfig;
            _popupService = popupService;
        }

        public void OpenPopup()
        {
            // Starts true, so an empty IsActiveKey means the popup is always allowed.
            var hasConfig = true;

            // A key that cannot be read as a bool is treated the same as a flag set to false.
            if (!string.IsNullOrEmpty(_popup.IsActiveKey))
                if (!_featureConfig.TryGetConfigValueAsBool(_popup.IsActiveKey, out hasConfig))
                    hasConfig = false;

            if (hasConfig)
                _popupService.ShowModalScreen(_popup.PopupName, _popup.Enqueue,
                    _analyticsOpenTrigger, default, _popup.HasOwnDarkOverlay,
                    _popup.ShowSpinner);
            else
                _popupService.ShowMessageDialog(_popup.FeatureName, "Feature not available.",
                    "OK", null, null, false, false, true, null, true);
        }

        [System.Serializable]
        public class OpenPopupParams
        {
            public string FeatureName;
            public string IsActiveKey;
            public string PopupName;
            public bool HasOwnDarkOverlay;
            public bool ShowSpinner;
            public bool Enqueue = true;
        }
    }
}
