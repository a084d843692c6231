/*
 * A feature whose per-container settings come from a JSON list stored in the feature config under
 * WidgetConfigurationFeature. It registers itself with the widget service when injected and
 * rebuilds its container-to-configuration map on every query. On request it instantiates the
 * configured prefab into a container, places it at the given sibling index and hands the container
 * to the widget's view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Between;
using Frame.FeatureConfig;
using UnityEngine;
using Zenject;
using Frame.AssetLoading;
using Frame.Utils;
using Seam.SDK.Utils.Json;

namespace Frame.Widgets
{
    public class Widget : Feature, IWidget, IWidgetModel
    {
        IFeatureConfigModel _featureConfig;
        IWidgetService _widgetsService;
        IAssetLoadingService _assetsService;
        
        Dictionary<string, IWidgetConfiguration> _variations;
        
        public string WidgetConfigurationFeature { get; protected set; }
        public string FeatureActiveKey => IsActiveKey;
        public string AssetBundleName { get; protected set; } 
        public bool AutoCloseBundleOnInstantiate { get; protected set; }

        //-------------------------------------------------------------

        [Inject]
        void Init(IFeatureConfigModel networkFeatureConfig, IWidgetService widgetsService, IAssetLoadingService assetsService)
        {
            _featureConfig = networkFeatureConfig;
            _widgetsService = widgetsService;
            _assetsService = assetsService;
           
            // Registering at injection is what makes the widget visible to GetRegisteredWidgets
            // and to the bundle tasks.
            _widgetsService.RegisterWidget(this);
        }

        public Widget()
        {
            _variations = new Dictionary<string, IWidgetConfiguration>();
            // Bundles close after instantiation by default; subclasses may set this to false.
            AutoCloseBundleOnInstantiate = true;
        }

        //-------------------------------------------------------------

        public virtual bool IsAvailableForContainer(string containerName)
        {
            RetrieveConfiguration();
            // An inactive feature is offered to no container, whatever its JSON says.
            if (!IsActive) return false;
            return (_variations.ContainsKey(containerName) && _variations[containerName].Enabled);
        }


        public string[] AssociatedContainers
        {
            get
            {
                RetrieveConfiguration();
                return _variations.Keys.ToArray();
            }
        }

        public virtual IWidgetConfiguration GetConfiguration(string containerName)
        {
            RetrieveConfiguration();

            // This check reads the configuration a second time before the lookup.
            if (IsAvailableForContainer(containerName))
            {
                return _variations[containerName];
            }
            return null;
        }

        private void RetrieveConfiguration()
        {
            string jsonString = null;
            // Cleared on every call, so a missing config key leaves the widget tied to no
            // container. List entries that are not objects fail in Init, and a repeated
            // ContainerID makes Dictionary.Add throw.
            _variations.Clear();
            if (_featureConfig.TryGetConfigValueAsString(WidgetConfigurationFeature, out jsonString))
            {
                List<object> myList = JsonParser.Deserialize(jsonString) as List<object>;

                foreach (object sub in myList)
                {
                    IWidgetConfiguration configuration = new WidgetConfiguration();
                    configuration.Init(sub as Dictionary<string, object>, this);
                    _variations.Add(configuration.ContainerID, configuration);
                }
            }
        }

        public virtual void AddToContainer(IWidgetContainer container, int index, Action OnFinishCallback)
        {
             // Relies on _variations from the most recent query, such as the availability check in
             // GetRegisteredWidgets; a container ID missing from it throws KeyNotFoundException.
             _assetsService.InstantiatePrefab(_variations[container.WidgetContainerID].WidgetObject, container.ContainerTransform, (GameObject go) =>
             {
                 SetupWidgetView(go, index, container);
                 // The container's callback runs only after the view is set up, so its
                 // instantiation count matches the widgets actually placed.
                 OnFinishCallback();
             }, null);
        }

        void SetupWidgetView(GameObject go, int index, IWidgetContainer container)
        {
            // The sibling index orders the widget among the container's children, and a component
            // implementing IWidgetView, if present, is told its container.
            go.transform.SetSiblingIndex(index);

            IWidgetView component = go.GetComponent<IWidgetView>();
            if(component != null) component.SetContainer(container);
        }
       
    }
}
