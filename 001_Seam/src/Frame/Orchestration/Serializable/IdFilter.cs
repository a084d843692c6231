using System;

namespace Frame.Orchestration.Serializable
{
    /// <summary>
    /// Marks a string parameter that holds an asset id; the ids offered for it are the ones the
    /// given service lists, through the given provider type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class IdFilter : Attribute
    {
        private readonly Type _serviceType;
        private readonly Type _providerType;

        public Type ServiceType { get { return _serviceType; } }
        public Type ProviderType { get { return _providerType; } }

        public IdFilter(Type serviceType, Type providerType)
        {
            _serviceType = serviceType;
            _providerType = providerType;
        }
    }
}
