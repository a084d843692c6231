/*
 * Implements IAssetLoadingService with members that all throw NotImplementedException, so it
 * satisfies the interface's type only. Any call to load, instantiate, destroy or query an asset
 * fails at once with that exception.
 */
using System;
using Frame.AssetLoading;
using UnityEngine;
using Zenject;

namespace Raltero.Services.Assets
{
    /// <summary>
    /// Holds no state and takes no constructor arguments, so a container can create it without any
    /// asset loading dependencies.
    /// </summary>
    public class AssetLoadingServiceMock : IAssetLoadingService
    {
        public void InstantiatePrefabInContext(DiContainer contextContainer, string id, Transform parent, Action<GameObject> callback, Action<GameObject> onInstantiation = null)
        {
            // The throw comes before any callback runs, so a caller waiting on callback or
            // onInstantiation never receives either.
            throw new NotImplementedException();
        }

        public string GetPathToCachedFile(string fileId)
        {
            throw new NotImplementedException();
        }

        public void LoadBundle(string bundleId, Action completeCallback, Action errorCallback = null)
        {
            throw new NotImplementedException();
        }

        public void UnloadBundle(string bundleId, bool unloadAllLoadedObjects = false)
        {
            throw new NotImplementedException();
        }

        public void Instantiate<T>(string id, Action<T> callback) where T : UnityEngine.Object
        {
            throw new NotImplementedException();
        }

        public void InstantiatePrefab(string id, Transform parent, Action<GameObject> callback, Action<GameObject> onInstantiation = null)
        {
            throw new NotImplementedException();
        }

        public void DestroyInstance(UnityEngine.Object obj)
        {
            throw new NotImplementedException();
        }

        public bool AssetExists(string id)
        {
            throw new NotImplementedException();
        }
    }
}
