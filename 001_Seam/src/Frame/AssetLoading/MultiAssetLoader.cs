using System;
using System.Collections.Generic;
using UnityEngine;

namespace Frame.AssetLoading
{
    /// <summary>
    /// Calls the complete callback once every id has produced a GameObject. With an empty id array
    /// it is never called.
    /// </summary>
    public class MultiAssetLoader :
        IDisposable // This class loads the amount of assets requested calling on complete afterwards all assets are loaded, also any loaded asset will receive the onInstantiation call for custom component setup
    {
        private readonly string[] _ids;

        /// <summary>
        /// When there are fewer transforms than ids, ids past the end use the first transform; an
        /// empty array throws once any id is loaded.
        /// </summary>
        private readonly Transform[] _parentTransforms; // Number of transforms can be equal to one for doing a single transform setup, or equal to the number of ids for setting up one transform per asset

        private readonly IAssetLoadingService _assetLoading;
        private readonly Action<Dictionary<string, GameObject>> _completeCallback;
        private readonly Dictionary<string, GameObject> _results;
        private readonly Action<GameObject> _onInstantiation;

        private int _pendingAssets;

        public MultiAssetLoader(string[] ids, Transform parentTransform, IAssetLoadingService assetLoading, Action<Dictionary<string, GameObject>> completeCallback, Action<GameObject> onInstantiation)
        {
            _ids = ids;
            _parentTransforms = new[] {parentTransform};
            _assetLoading = assetLoading;
            _completeCallback = completeCallback;
            _onInstantiation = onInstantiation;
            _results = new Dictionary<string, GameObject>();
            // Loading starts in the constructor, so callbacks can fire before the constructor
            // returns.
            Start();
        }

        /// <summary>
        ///     <param name="parentTransforms">
        ///         Can be an array containing more than one parent or one single parent transform. If
        ///         only one is supplied then each asset will be instantiated within the same transform
        ///     </param>
        /// </summary>
        public MultiAssetLoader(string[] ids, Transform[] parentTransforms, IAssetLoadingService assetLoading, Action<Dictionary<string, GameObject>> completeCallback, Action<GameObject> onInstantiation)
        {
            _ids = ids;
            _parentTransforms = parentTransforms;
            _assetLoading = assetLoading;
            _completeCallback = completeCallback;
            _onInstantiation = onInstantiation;
            _results = new Dictionary<string, GameObject>();
            Start();
        }

        private void Start()
        {
            // The counter is set before any request, because a load that finishes synchronously
            // decrements it right away.
            _pendingAssets = _ids.Length;
            for (var i = 0; i < _ids.Length; i++)
            {
                var id = _ids[i];
                var parentTransform =
                    i < _parentTransforms.Length ? _parentTransforms[i] : _parentTransforms[0];
                _assetLoading.InstantiatePrefab(id, parentTransform,
                    go =>
                    {
                        // Duplicate ids throw here on the second result, so ids must be unique.
                        _results.Add(id, go);
                        OnPendingElementReady();
                    }, _onInstantiation);
            }
        }

        private void OnPendingElementReady()
        {
            _pendingAssets -= 1;
            if (_pendingAssets == 0)
            {
                _completeCallback?.Invoke(_results);
            }
        }

        public void Dispose()
        {
            // Clears only the results; requests still in flight go on adding to the dictionary.
            _results.Clear();
        }
    }
}
