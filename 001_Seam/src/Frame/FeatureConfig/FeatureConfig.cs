/*
 * Holds a named feature configuration and the exceptions raised when fetching feature config fails
 * or a key is missing. It also defines the base class Feature, which takes an IFeatureConfigModel
 * through Zenject method injection. Feature reports itself active by reading the boolean stored
 * under a key that each subclass sets.
 */
using System;
using Frame.Utility;
using Zenject;

namespace Frame.FeatureConfig
{
    public class FeatureConfig
    {
        public string Name { get; private set; }

        public FeatureConfig(string name)
        {
            Name = name;
        }
    }

    public class FeatureConfigFetchException : Exception
    {
        public FeatureConfigFetchException(string reason) : base(string.Format("Feature config fetch failed. Reason - {0}", reason)) { }
    }

    public class FeatureConfigNoConfigException : Exception
    {
        public FeatureConfigNoConfigException() : base(string.Format("Feature config fetch successful, but config model was null.")) { }
    }

    public class FeatureConfigNoUserModelException : Exception
    {
        public FeatureConfigNoUserModelException(string error) : base(string.Format("Feature config fetch successful, but user model was null. Check response - {0}", error)) { }
    }

    public class ConfigKeyNotFoundException : Exception
    {
        public string Key { get; private set; }

        public ConfigKeyNotFoundException(string key)
        {
            Key = key;
        }
    }

    public class Feature : IFeatureModel
    {
        /// <summary>
        /// Zenject calls this after construction, so IsActive can only be read once injection has
        /// run; before that _featureConfig is null.
        /// </summary>
        [Inject]
        private void Init(IFeatureConfigModel featureConfig)
        {
            _featureConfig = featureConfig;
        }
        
        public string FeatureName { get; protected set; }
        
        public bool IsActive
        {
            // True only when the lookup succeeds and the stored value is true; a failed lookup
            // gives false whatever _isActive held before.
            get { return _featureConfig.TryGetConfigValueAsBool(IsActiveKey,out _isActive) && _isActive; }
        }

        /// <summary>
        /// Subclasses assign this, usually in their constructor, before IsActive is read.
        /// </summary>
        protected string IsActiveKey;

        private bool _isActive;

        private IFeatureConfigModel _featureConfig;
    }
}
