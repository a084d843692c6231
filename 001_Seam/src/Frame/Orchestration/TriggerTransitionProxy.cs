/*
 * Scene component that fires orchestrator triggers with its location. It first checks whether a
 * trigger is gated by a feature config flag, and when that flag is off or missing, it shows a
 * popup naming the feature instead of firing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Frame.FeatureConfig;
using Frame.ScreenManagement;
using UnityEngine;
using Zenject;

namespace Frame.Orchestration
{
    public class TriggerTransitionProxy : MonoBehaviour
    {
        public string location = "";
        [Tooltip("(OPTIONAL) List of triggers that require a feature config in order to be used")]
        public List<TriggerTransitionFeatured> featuredProtectedTriggers;
        
        private IOrchestrator           _orchestrator;
        private IPopupService           _popupService;
        private IFeatureConfigModel     _featureConfig;
        
        private Dictionary<string, TriggerTransitionFeatured> _featuredTriggers;
        
        private void Awake()
        {
            // ToDictionary throws if two entries share the same Trigger.
            _featuredTriggers = featuredProtectedTriggers.ToDictionary(x => x.Trigger, x => x);
        }
        
        [Inject]
        public void Init(IOrchestrator orchestrator, IFeatureConfigModel featureConfig, IPopupService popupService)
        {            
            _orchestrator = orchestrator;
            _popupService = popupService;
            _featureConfig = featureConfig;
        }

        public void TriggerTransition(string trigger)
        {
            bool isActive = true;
            // Ungated triggers stay active, and a gated one is active only if its key reads as a
            // bool and that value is true. Example: if the key is missing, TryGet fails, isActive
            // becomes false and the popup is shown.
            if (_featuredTriggers.TryGetValue(trigger, out var featuredTrigger) 
                && !_featureConfig.TryGetConfigValueAsBool(featuredTrigger.IsActiveKey, out isActive))
            {
                isActive = false;
            }

            if (isActive)
            {
                _orchestrator.Fire(trigger, location);
            }
            else
            {
                ShowFeatureNotAvailable(featuredTrigger.FeatureName);
            }
        }

        private void ShowFeatureNotAvailable(string featureName)
        {
            _popupService.ShowMessageDialog(featureName, "Feature not available.", "OK");
        }

        #region Subclasses

        /// <summary>
        /// Inspector entry that maps a Trigger to the feature name shown in the popup and to the
        /// config key that enables it.
        /// </summary>
        [Serializable]
        public class TriggerTransitionFeatured
        {
            public string Trigger;
            public string FeatureName;
            public string IsActiveKey;
        }

        #endregion
    }
    
}
