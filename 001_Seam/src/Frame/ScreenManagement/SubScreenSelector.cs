/*
 * Shows one sub-screen at a time under a parent transform and keeps a back stack of earlier
 * screens. SetMasterData must run first: it builds a handler per SubscreenData, can swap in an
 * asset id from feature config, and hides pre-placed instances other than the default.
 * SelectScreen updates the breadcrumbs, then either shows an existing instance or instantiates the
 * asset through the loading service. Both paths end in ReplaceCurrentScreen, which hides the old
 * view, toggles shared elements and raises SubscreenChanged. Dispose destroys live instances and
 * clears state.
 */
using System;
using System.Collections.Generic;
using Frame.AssetLoading;
using Frame.FeatureConfig;
using UnityEngine;

namespace Frame.ScreenManagement
{
    public class SubScreenSelector : ISubScreenSelector, IDisposable
    {
        private readonly IAssetLoadingService _assetLoadingService;
        private readonly IFeatureConfigModel _featureConfig;

        private Dictionary<string, SubScreenHandler> _subscreens = new Dictionary<string, SubScreenHandler>();
        private Stack<SubScreenHandler> _breadcrumbs;
        /// <summary>
        /// Null until the first screen is shown, so GetCurrentSubscreenId and IsAtDefaultSubscreen
        /// need a prior selection.
        /// </summary>
        private SubScreenHandler _current;

        private string _defaultScreenId;
        private Transform _parentTransform;
        private GameObject[] _commonElements;

        public event Action<string> SubscreenChanged;

        public SubScreenSelector(IAssetLoadingService assetLoadingService, IFeatureConfigModel featureConfig = null)
        {
            _assetLoadingService = assetLoadingService;
            _featureConfig = featureConfig;
            _breadcrumbs = new Stack<SubScreenHandler>();
        }

        public void SetMasterData(Transform parentTransform, GameObject[] commonElements, List<SubscreenData> screens, string defaultScreenId)
        {
            _parentTransform = parentTransform;
            _commonElements = commonElements;
            // Builds a fresh dictionary, so handlers from an earlier call are no longer reachable
            // through this selector.
            _subscreens = new Dictionary<string, SubScreenHandler>(screens.Count);
            _defaultScreenId = defaultScreenId;
            screens.ForEach(data =>
            {
                var assetId = data.AssetId;

                if (data.GetAssetIdFromConfig && !string.IsNullOrEmpty(data.FeatureConfigKey) && _featureConfig != null)
                {
                    var assetIdFromConfig = _featureConfig.GetConfigValueString(data.FeatureConfigKey);
                    // The configured id is used only if the loading service reports that asset
                    // exists. Otherwise it falls back to the data's own AssetId.
                    assetId = _assetLoadingService.AssetExists(assetIdFromConfig) ? assetIdFromConfig : assetId;
                }
                
                var subScreenHandler = new SubScreenHandler(data.Id, assetId, data.CommonElementsEnabled);
                if (data.Instance != null)
                {
                    subScreenHandler.SetInstance(data.Instance);
                    // Pre-placed instances other than the default are hidden straight away,
                    // through their view's own Hide behaviour.
                    if (data.Id != defaultScreenId)
                    {
                        subScreenHandler.View.Hide();
                    }
                }

                // Dictionary.Add throws ArgumentException on a duplicate id.
                _subscreens.Add(data.Id, subScreenHandler);
            });
        }

        public string GetCurrentSubscreenId()
        {
            return _current.Id;
        }

        public bool IsAtDefaultSubscreen()
        {
            return GetCurrentSubscreenId() == _defaultScreenId;
        }

        public void SelectPreviousSubscreen()
        {
            if (_breadcrumbs.Count == 0) return;
            // Calls the private overload directly, so the current screen is not pushed and going
            // back never builds a forward history.
            SelectScreen(_breadcrumbs.Pop());
        }

        public void SelectScreen(string id)
        {
            if (!_subscreens.TryGetValue(id, out var handler))
            {
                throw new Exception($"Invalid subscreen id {id}");
            }

            // Reselecting the current screen changes nothing and raises no event.
            if (handler == _current) return;

            // Selecting the top breadcrumb counts as going back. For example, after A then B then
            // C the stack is [A, B]: choosing B pops it, leaving [A], while choosing A pushes C,
            // giving [A, B, C].
            if (_breadcrumbs.Count > 0 && handler == _breadcrumbs.Peek())
            {
                _breadcrumbs.Pop();
            }
            else
            {
                if (_current != null) _breadcrumbs.Push(_current);
            }
            SelectScreen(handler);
        }

        private void SelectScreen(SubScreenHandler handler)
        {
            // Invalid means there is no live instance and the asset id is empty.
            if (!handler.IsValid)
            {
                throw new Exception($"Subscreen id {handler.Id} in invalid state. Missing instance and asset id");
            }

            if (handler.HasInstance)
            {
                ReplaceCurrentScreen(handler);
                return;
            }
            
            // _current changes only when this callback runs, but the breadcrumbs were already
            // updated by the caller.
            _assetLoadingService.InstantiatePrefab(handler.AssetId, _parentTransform, (go) =>
            {
                handler.SetInstance(go);
                ReplaceCurrentScreen(handler);
            });
        }

        private void ReplaceCurrentScreen(SubScreenHandler handler)
        {
            // The old view's Hide may destroy its GameObject. Unity then treats Instance as null,
            // so the next selection reloads it from AssetId.
            _current?.View.Hide();
            // Assigned on every show, so the view's SelectScreen and SelectPreviousSubscreen calls
            // route back here.
            handler.View.SetPresenter(this);
            handler.View.Show();
            _current = handler;

            // Shared elements from SetMasterData are switched on or off to match the newly shown
            // handler's flag.
            for (var i = 0; i < _commonElements.Length; i++)
            {
                _commonElements[i].SetActive(handler.CommonEnabled);
            }

            SubscreenChanged?.Invoke(_current.Id);
        }

        public void Dispose()
	    {
            // Drops all subscribers, so later changes notify no one.
            SubscreenChanged = null;
            _breadcrumbs.Clear();
            _current = null;
            foreach (KeyValuePair<string, SubScreenHandler> pair in _subscreens)
            {
                if (pair.Value.Instance != null)
                {
                   UnityEngine.Object.Destroy(pair.Value.Instance); 
                }
            }
            _defaultScreenId = string.Empty;
            _subscreens.Clear();
	    }

        private class SubScreenHandler
        {
            public readonly string Id;
            public readonly string AssetId;
            public readonly bool CommonEnabled;
            public GameObject Instance { get; private set; }
            public bool HasInstance => Instance != null;
            /// <summary>
            /// The constructor turns a null asset id into empty, so this check never sees null.
            /// </summary>
            public bool IsValid => Instance != null || AssetId != string.Empty;
            public ISubscreen View { get; private set; }

            public void SetInstance(GameObject instance)
            {
                Instance = instance;
                // The instance must carry an ISubscreen component, since View drives show, hide
                // and presenter wiring.
                View = Instance.GetComponent<ISubscreen>();
                if (View == null)
                {
                    throw new Exception($"SubScreenHandler can't accept a GameObject instance without an ISubscreen component");
                }
            }

            public SubScreenHandler(string id, string assetId, bool commonEnabled)
            {
                AssetId = assetId ?? string.Empty;
                Id = id;
                CommonEnabled = commonEnabled;
            }
        }
    }
}
