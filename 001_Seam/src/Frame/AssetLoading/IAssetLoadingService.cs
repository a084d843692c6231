/*
 * Contract for loading asset bundles and instantiating their assets by string id. Every load
 * method takes a required completion callback plus an error callback and a float progress
 * callback, both defaulting to null. Content and prepackaged overloads address a bundle by content
 * type and version as well as by id.
 */
using System;
using System.Collections.Generic;
using Zenject;
using Object = UnityEngine.Object;

namespace Frame.AssetLoading
{
	public interface IAssetLoadingService
	{
		event Action<UnityEngine.GameObject> OnPrefabInstantiated;
		void DownloadBundle(string bundleId, Action completeCallback, Action<string> errorCallback = null, Action<float> progressionCallback = null);
		void LoadBundle(string bundleId, Action completeCallback, Action<string> errorCallback = null, Action<float> progressionCallback = null);
		void LoadPrepackagedBundle(string bundleId, Action completeCallback, Action<string> errorCallback = null, Action<float> progressionCallback = null);
		void LoadContentBundle(string contentType, string contentVersion, string bundleId, Action completeCallback, Action<string> errorCallback = null, Action<float> progressionCallback = null);
		void LoadPrepackagedBundle(string contentType, string contentVersion, string bundleId, Action completeCallback, Action<string> errorCallback = null, Action<float> progressionCallback = null);
		void UnloadBundle(string bundleId, bool unloadAllLoadedObjects = false);
		void Instantiate<T>(string id, Action<T> callback) where T : UnityEngine.Object;
		void InstantiatePrefab(string id, UnityEngine.Transform parent, Action<UnityEngine.GameObject> callback, Action<UnityEngine.GameObject> onInstantiation = null);
		/// <summary>
		/// Works like InstantiatePrefab but also takes a Zenject DiContainer as its first argument.
		/// </summary>
		void InstantiatePrefabInContext(DiContainer contextContainer, string id, UnityEngine.Transform parent, Action<UnityEngine.GameObject> callback, Action<UnityEngine.GameObject> onInstantiation = null);
		void InstantiatePrefab(string id, Action<UnityEngine.GameObject> callback, Action<UnityEngine.GameObject> onInstantiation = null);
		/// <summary>
		/// The batch variants return an IDisposable and report all results at once as a
		/// string-keyed dictionary, not one callback per id.
		/// </summary>
		IDisposable InstantiatePrefabs(string[] ids, UnityEngine.Transform parent, Action<Dictionary<string, UnityEngine.GameObject>> completeCallback, Action<UnityEngine.GameObject> onInstantiation = null);
		IDisposable InstantiatePrefabs(string[] ids, UnityEngine.Transform[] parent, Action<Dictionary<string, UnityEngine.GameObject>> completeCallback, Action<UnityEngine.GameObject> onInstantiation = null);
		/// <summary>
		/// The using alias makes Object mean UnityEngine.Object, so this accepts any Unity object
		/// and not only GameObjects.
		/// </summary>
		void DestroyInstance(Object obj);
		bool AssetExists(string id);
		string GetPathToCachedFile(string fileId);
		bool BundleIsLoaded(string id);
		void CleanBundleCache();
		void LogLoadedBundles();
	}
}
