/*
 * Implements IAssetLoadingService by forwarding each call unchanged to an injected
 * Frame.AssetLoading.IAssetLoadingService. The one adaptation is in LoadBundle, which drops the
 * inner error callback's argument and makes the caller's error callback optional.
 */
using System;
using Frame.AssetLoading;
using UnityEngine;
using Zenject;

namespace Raltero.Services.Assets
{
    public class AssetLoadingService : IAssetLoadingService
    {
        private readonly Frame.AssetLoading.IAssetLoadingService _assetLoadingService;

        public AssetLoadingService(Frame.AssetLoading.IAssetLoadingService assetLoadingService)
        {
            _assetLoadingService = assetLoadingService;
        }

        public void LoadBundle(string bundleId, Action completeCallback, Action errorCallback = null)
        {
            // The inner service always receives a non-null error handler. Its error value is
            // discarded, and when no errorCallback is given a failure leads to nothing.
            _assetLoadingService.LoadBundle(bundleId, completeCallback, (error) => { errorCallback?.Invoke(); });
        }

        public void UnloadBundle(string bundleId, bool unloadAllLoadedObjects = false)
        {
            // The flag defaults to false here and is passed on as given.
            _assetLoadingService.UnloadBundle(bundleId, unloadAllLoadedObjects);
        }

        public void Instantiate<T>(string id, Action<T> callback) where T : UnityEngine.Object
        {
            _assetLoadingService.Instantiate<T>(id, callback);
        }

        public void InstantiatePrefab(string id, Transform parent, Action<GameObject> callback,
            Action<GameObject> onInstantiation = null)
        {
            _assetLoadingService.InstantiatePrefab(id, parent, callback, onInstantiation);
        }

        public void InstantiatePrefabInContext(DiContainer contextContainer, string id, Transform parent,
            Action<GameObject> callback, Action<GameObject> onInstantiation = null)
        {
            _assetLoadingService.InstantiatePrefabInContext(contextContainer, id, parent, callback, onInstantiation);
        }

        public void DestroyInstance(UnityEngine.Object obj)
        {
            _assetLoadingService.DestroyInstance(obj);
        }

        public bool AssetExists(string id)
        {
            // Returns whatever the inner service reports, with no check or caching of its own.
            return _assetLoadingService.AssetExists(id);
        }

        public string GetPathToCachedFile(string fileId)
        {
            // The path comes straight from the inner service, unchanged.
            return _assetLoadingService.GetPathToCachedFile(fileId);
        }
    }
}
