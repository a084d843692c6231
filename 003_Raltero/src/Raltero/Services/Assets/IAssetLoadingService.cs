using System;
using UnityEngine;
using Zenject;

namespace Raltero.Services.Assets {
  /// <summary>
  /// Bundle and prefab loading. All results are delivered through callbacks, not return values.
  /// </summary>
  public interface IAssetLoadingService {
    /// <summary>
    /// A bundle must finish loading before ids inside it can be instantiated.
    /// </summary>
    void LoadBundle(string bundleId, System.Action completeCallback, Action errorCallback = null);
    
    /// <summary>
    /// unloadAllLoadedObjects follows Unity's AssetBundle.Unload: true also destroys objects
    /// already loaded from the bundle.
    /// </summary>
    void UnloadBundle(string bundleId, bool unloadAllLoadedObjects = false);
    
    void Instantiate<T>(string id, Action<T> callback) where T : UnityEngine.Object;
    
    /// <summary>
    /// onInstantiation runs as soon as the object exists. callback runs once the whole load is
    /// complete.
    /// </summary>
    void InstantiatePrefab(string id, Transform parent, System.Action<GameObject> callback, System.Action<GameObject> onInstantiation = null);
    
    /// <summary>
    /// Same as InstantiatePrefab, but dependencies are injected from contextContainer rather than
    /// the default container.
    /// </summary>
    void InstantiatePrefabInContext(DiContainer contextContainer, string id, Transform parent, System.Action<GameObject> callback, System.Action<GameObject> onInstantiation = null);
    
    /// <summary>
    /// Pairs with the Instantiate methods, so the service can track and release what it created.
    /// </summary>
    void DestroyInstance(UnityEngine.Object obj);

    bool AssetExists(string id);
    
    // This is used for things like audio that can be played from a file straight off the hard drive using 
    // various Unity wrapper methods. If there is the potential for the file NOT to exist we should use 
    // AssetExists() first before passing the path to any method that tries to open the file.
    string GetPathToCachedFile(string fileId);
  }
}
