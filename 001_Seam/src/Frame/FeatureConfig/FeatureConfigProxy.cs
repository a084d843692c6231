/*
 * A component set up in the Inspector that reports whether a feature is on by reading a boolean
 * from the injected feature-config model under _isActiveKey.
 */
using Zenject;
using UnityEngine;

namespace Frame.FeatureConfig
{
    public class FeatureConfigProxy : MonoBehaviour
    {
        [SerializeField] private string _isActiveKey;
        [SerializeField] private string _featureName;

        private bool _isActive;
        private IFeatureConfigModel _featureConfig;

        [Inject]
        private void Init(IFeatureConfigModel featureConfig)
        {
            _featureConfig = featureConfig;
        }

        public string FeatureName => _featureName;

        public bool IsActive
        {
            get
            {
                // False unless the key exists and converts to true; a missing key or an unfetched
                // model gives false.
                return _featureConfig.TryGetConfigValueAsBool(_isActiveKey, out _isActive) && _isActive;
            }
        }
    }
}
