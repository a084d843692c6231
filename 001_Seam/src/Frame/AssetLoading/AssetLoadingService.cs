/*
 * Loads asset bundles on demand by id, keeps them reference-counted, indexes their assets by file
 * name, and instantiates prefabs or assets from them in coroutines run on the injected coroutine
 * proxy. Every public load call goes through the private LoadBundle. It returns at once for a
 * loaded bundle, joins a pending operation for a bundle already in flight, or starts one of two
 * coroutines. One coroutine downloads into Unity's bundle cache; the other saves the bundle under
 * a hash-named path using resumable ranged downloads. Both read the .hash file first, then the
 * bundle, then extract text assets to disk before the asset index is filled. Instantiation lookups
 * work only while the bundle holding the asset is in the loaded map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using Frame.Utils;
using UnityEngine;
using UnityEngine.Networking;
using Zenject;
using Object = UnityEngine.Object;

namespace Frame.AssetLoading
{
    public class AssetLoadingService : IAssetLoadingService
    {
        /// <summary>
        /// Only the presence of this key matters: the constructor deletes and saves it before
        /// clearing, so one request causes one cache clear on the next construction.
        /// </summary>
        public static readonly string ClearBundleCachePlaterPrefKey = "CLEAR__BUNDLE_CACHE";
        /// <summary>
        /// Appended to the bundle URL plus id to fetch the text that names the bundle version; for
        /// bundle "ui" under base URL U the hash is read from U + "ui.hash".
        /// </summary>
        public static readonly string BundleHashFileExtension = ".hash";
        
        /// <summary>
        /// Root for bundles saved by the file-based path, laid out as
        /// AssetBundles/&lt;bundleId&gt;/&lt;hash&gt;.
        /// </summary>
        private static readonly string AssetBundlesPath = Path.Combine(Application.persistentDataPath, "AssetBundles");
        /// <summary>
        /// Partial downloads live under __Temp/&lt;bundleId&gt;/&lt;hash&gt; and are moved into the
        /// root only once complete, so a half-written file never sits at a final bundle path.
        /// </summary>
        private static readonly string TempAssetBundlesPath = Path.Combine(Application.persistentDataPath, "AssetBundles", "__Temp");
        /// <summary>
        /// Ends in "/" because bundle URLs are built by plain concatenation with the bundle id.
        /// </summary>
        private static readonly string PrepackagedBundlesPath = Application.streamingAssetsPath + "/";
        
        private readonly IInstantiator _instantiator;
        /// <summary>
        /// Bundle ids whose asset names were already indexed; entries survive unloading, so a
        /// reloaded bundle skips re-indexing.
        /// </summary>
        private HashSet<string> _processedCatalogs;
        /// <summary>
        /// Keyed by lower-case file name without extension; filled only the first time a bundle is
        /// indexed.
        /// </summary>
        private Dictionary<string, string> _assetIdToBundleId;
        private Dictionary<string, string> _assetIdToAssetPath;
        /// <summary>
        /// Text asset name mapped to the path of its extracted copy under
        /// persistentDataPath/&lt;hash&gt;; read by GetPathToCachedFile.
        /// </summary>
        private Dictionary<string, string> _binaryFileToFilePath;
        /// <summary>
        /// Loaded bundles with their reference counts; an id is present from a successful load
        /// until the unload that drops it.
        /// </summary>
        private Dictionary<string, BundleReference> _idToBundle;
        /// <summary>
        /// Per-session memo of each bundle's hash so its .hash file is fetched only once;
        /// CleanBundleCache empties it.
        /// </summary>
        private Dictionary<string,Hash128> _idToBundleHash;
        /// <summary>
        /// Loads in flight, letting concurrent requests for the same id share one download.
        /// </summary>
        private Dictionary<string, BundleLoadingOperation> _bundlesInProgress;
        
        private IBundleURLProvider _bundleUrlProvider;
        private CoroutineProxy _coroutines;

        /// <summary>
        /// Download loops reset their timer whenever progress rises, so a request is aborted only
        /// after this many seconds without progress, not after this much total time.
        /// </summary>
        private int _downloadTimeoutInSeconds;
        private int _assetsDownloadChunkSize;
        /// <summary>
        /// Chooses between the Unity-cache coroutine and the file-based coroutine for every load,
        /// whatever URL is passed.
        /// </summary>
        private bool _downloadFromStreamingAssets;

        /// <summary>
        /// StopDownloads cancels pending requests on each client in this list.
        /// </summary>
        private List<HttpClient> _downloadClients;

        public event Action<GameObject> OnPrefabInstantiated;

        public AssetLoadingService(IInstantiator instantiator, CoroutineProxy coroutines, IBundleURLProvider bundleURLProvider,int downloadTimeout,int assetsDownloadChunkSize, bool downloadFromStreamingAssets)
        {
            _instantiator = instantiator;
            _coroutines = coroutines;
            _processedCatalogs = new HashSet<string>();
            _assetIdToBundleId = new Dictionary<string, string>();
            _assetIdToAssetPath = new Dictionary<string, string>();
            _binaryFileToFilePath = new Dictionary<string, string>();
            _idToBundle = new Dictionary<string, BundleReference>();
            _idToBundleHash = new Dictionary<string, Hash128>();
            _bundlesInProgress = new Dictionary<string, BundleLoadingOperation>();
            _bundleUrlProvider = bundleURLProvider;
            _downloadTimeoutInSeconds = downloadTimeout;
            _assetsDownloadChunkSize = assetsDownloadChunkSize;
            _downloadFromStreamingAssets = downloadFromStreamingAssets;
            _downloadClients = new List<HttpClient>();
            // The flag is deleted and saved before CleanBundleCache runs, so the clear is not
            // repeated on the following start.
            if (PlayerPrefs.HasKey(ClearBundleCachePlaterPrefKey))
            {
                PlayerPrefs.DeleteKey(ClearBundleCachePlaterPrefKey);
                PlayerPrefs.Save();
                CleanBundleCache();
            }
            // Pending HTTP client requests are cancelled when the application quits.
            Application.quitting += OnApplicationQuit;
        }

        private void OnApplicationQuit()
        {
            StopDownloads();
        }

        public void StopDownloads()
        {
            foreach (var downloadClient in _downloadClients)
            {
                downloadClient.CancelPendingRequests();
            }
        }
        
        /// <summary>
        /// Fetches a bundle ahead of use: it loads the bundle and unloads it as soon as loading
        /// completes, dropping the reference this call added before completeCallback runs.
        /// </summary>
        public void DownloadBundle(string bundleId, Action completeCallback, Action<string> errorCallback = null, Action<float> progressionCallback = null)
        {
            LoadBundle(bundleId, () =>
            {
                UnloadBundle(bundleId);
                completeCallback?.Invoke();
            }, errorCallback, progressionCallback);
        }
        public void LoadBundle(string bundleId, Action completeCallback, Action<string> errorCallback = null, Action<float> progressionCallback = null)
        {
            // The base URL comes from the provider; the bundle id is appended to it directly.
            LoadBundle(bundleId, _bundleUrlProvider.GetBundleURL(), completeCallback, errorCallback, progressionCallback);
        }

        public void LoadPrepackagedBundle(string bundleId, Action completeCallback, Action<string> errorCallback = null, Action<float> progressionCallback = null)
        {
            LoadBundle(bundleId, PrepackagedBundlesPath, completeCallback, errorCallback, progressionCallback);
        }
        
        public void LoadContentBundle(string contentType, string contentVersion, string bundleId, Action completeCallback, Action<string> errorCallback = null, Action<float> progressionCallback = null)
        {
            // Same load, but from the provider's URL for the given content type and version.
            LoadBundle(bundleId, _bundleUrlProvider.GetVersionedContentTypeURL(contentType, contentVersion), completeCallback, errorCallback, progressionCallback);
        }

        public void LoadPrepackagedBundle(string contentType, string contentVersion, string bundleId, Action completeCallback, Action<string> errorCallback = null, Action<float> progressionCallback = null)
        {
            // Path.Combine joins the segments with the platform separator, and the trailing "/"
            // lets the bundle id be appended directly.
            LoadBundle(bundleId,Path.Combine(PrepackagedBundlesPath,contentType,contentVersion) + "/", completeCallback, errorCallback, progressionCallback);
        }
        
        /// <summary>
        /// Returns after at most one of three outcomes: reference an already loaded bundle, join an
        /// operation in flight, or register a new operation and start the coroutine chosen by
        /// _downloadFromStreamingAssets.
        /// </summary>
        private void LoadBundle(string bundleId, string bundleURL, Action completeCallback, Action<string> errorCallback = null, Action<float> progressionCallback = null)
        {
            BundleLoadingOperation operation;
            BundleReference bundle;
            // Already loaded: the reference count rises and completion runs synchronously, before
            // this method returns.
            if (_idToBundle.TryGetValue(bundleId, out bundle))
            {
                bundle.AddReference();
                completeCallback?.Invoke();
                return;
            }
            
            // Joining an in-flight load attaches only the completion and error callbacks, so only
            // the caller that started the load receives progress.
            if (_bundlesInProgress.TryGetValue(bundleId, out operation))
            {
                operation.Completed += completeCallback;
                operation.Failed += errorCallback;
                return;
            }
            
            operation=new BundleLoadingOperation();
            operation.Completed += completeCallback;
            operation.Failed += errorCallback;
            // Registered before the coroutine starts, so any request made during the download
            // finds it above.
            _bundlesInProgress.Add(bundleId,operation);
            if (_downloadFromStreamingAssets)
            {
                _coroutines.StartCoroutine(LoadBundleFromStreamingAssetsCoroutine(bundleId, bundleURL, bundle =>
                {
                    // Removed from the in-flight map before the bundle is added; the new
                    // BundleReference takes its starting count from the operation's
                    // ReferenceCount.
                    _bundlesInProgress.Remove(bundleId);
                    _idToBundle.Add(bundleId, new BundleReference(bundle,operation.ReferenceCount));
                    // A bundle indexed in an earlier load keeps its old entries, so indexing is
                    // skipped and callers are completed straight away.
                    if (_processedCatalogs.Contains(bundleId))
                    {
                        operation.Complete();
                        return;
                    }
                    _processedCatalogs.Add(bundleId);

                    // Each full asset path becomes one index entry; for example
                    // "assets/ui/button.prefab" yields id "button" mapped to that path and to this
                    // bundle id.
                    var assets = bundle.GetAllAssetNames();
                    foreach (var path in assets)
                    {
                        // Assets are looked up by file name without extension, taken from the
                        // lower-case paths Unity returns, which is why the lookups lower-case the
                        // id first. An asset with the same file name as one already indexed
                        // replaces that entry.
                        var id = Path.GetFileNameWithoutExtension(path);
                        _assetIdToAssetPath[id] = path;
                        _assetIdToBundleId[id] = bundleId;
                    }
                    operation.Complete();
                }
                , progressionCallback, error =>
                {
                    // On failure the operation is dropped so a later call starts a fresh attempt;
                    // nothing is added to the loaded map.
                    _bundlesInProgress.Remove(bundleId);
                    operation.Fail(error);
                }));
            }
            else
            {
                // Same success and failure handling as the branch above, with the bundle coming
                // from the file-based coroutine.
                _coroutines.StartCoroutine(LoadBundleCoroutine(bundleId, bundleURL, bundle =>
                    {
                        _bundlesInProgress.Remove(bundleId);
                        _idToBundle.Add(bundleId, new BundleReference(bundle,operation.ReferenceCount));
                        if (_processedCatalogs.Contains(bundleId))
                        {
                            operation.Complete();
                            return;
                        }
                        _processedCatalogs.Add(bundleId);

                        var assets = bundle.GetAllAssetNames();
                        foreach (var path in assets)
                        {
                            var id = Path.GetFileNameWithoutExtension(path);
                            _assetIdToAssetPath[id] = path;
                            _assetIdToBundleId[id] = bundleId;
                        }
                        operation.Complete();
                    }
                    , progressionCallback, error =>
                    {
                        _bundlesInProgress.Remove(bundleId);
                        operation.Fail(error);
                    }));
            }
        }

        /// <summary>
        /// A missing id is ignored. Otherwise one reference is removed, and the entry leaves the
        /// map only when BundleReference.UnloadBundle returns true. Asset index entries stay, so
        /// lookups for this bundle's assets then throw "is not loaded".
        /// </summary>
        public void UnloadBundle(string bundleId, bool unloadAllLoadedObjects = false)
        {
            BundleReference bundle;
            if (!_idToBundle.TryGetValue(bundleId, out bundle))
            {
                return;
            }
            bundle.RemoveReference();
            if (bundle.UnloadBundle(unloadAllLoadedObjects))
            {
                _idToBundle.Remove(bundleId);
            }
        }

        /// <summary>
        /// Writes one debug line per loaded bundle with its current reference count.
        /// </summary>
        public void LogLoadedBundles()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append("Loaded bundles:\n");
            foreach (var bundle in _idToBundle)
            {
                stringBuilder.AppendFormat("{0} - Ref# {1}\n",bundle.Key,bundle.Value.ReferenceCount);
            }
            Logger.RalteroLog.LogDebug(stringBuilder.ToString());
        }
        
        public void Instantiate<T>(string id,Action<T> callback) where T:Object
        {
            // GetAssetPath and GetBundleForAssetId run before the coroutine starts, so an unknown
            // id or an unloaded bundle throws from this call instead of reaching the callback.
            _coroutines.StartCoroutine(InstantiateAssetFromBundle(GetAssetPath(id), GetBundleForAssetId(id),callback));
        }

        private string GetAssetPath(string id)
        {
            // Lower-cases the id to match the index keys, so "Button" and "button" find the same
            // asset.
            id = id.ToLower();
            string path;
            if (!_assetIdToAssetPath.TryGetValue(id, out path))
            {
                throw new Exception("Asset path for id "+ id + " is not found");
            }
            return path;
        }
        
        /// <summary>
        /// Two-step lookup: asset id to bundle id, then bundle id to loaded bundle; the separate
        /// messages tell an asset never indexed apart from one whose bundle is no longer loaded.
        /// </summary>
        private AssetBundle GetBundleForAssetId(string id)
        {
            id = id.ToLower();
            string bundleId;
            if (!_assetIdToBundleId.TryGetValue(id, out bundleId))
            {
                throw new Exception("The Id "+ id + " doesn't exist on the downloaded bundles");
            }

            BundleReference bundle;
            if (!_idToBundle.TryGetValue(bundleId, out bundle))
            {
                throw new Exception("The bundle for asset id " + id + " (" + bundleId + ") is not loaded");
            }
            return bundle.Bundle;
        }
        
        public void InstantiatePrefab(string id, Action<GameObject> callback, Action<GameObject> onInstantiation = null)
        {
            _coroutines.StartCoroutine(InstantiatePrefabFromBundle(GetAssetPath(id), GetBundleForAssetId(id), callback, onInstantiation));
        }

        /// <summary>
        /// The prefab is instantiated through the given container instead of the injected
        /// instantiator, so its injections resolve in that context.
        /// </summary>
        public void InstantiatePrefabInContext(DiContainer contextContainer, string id, Transform parent, Action<GameObject> callback, Action<GameObject> onInstantiation = null)
        {
            _coroutines.StartCoroutine(InstantiatePrefabFromBundleInContext(contextContainer, GetAssetPath(id), GetBundleForAssetId(id), callback, onInstantiation, parent));
        }

        public void InstantiatePrefab(string id, Transform parent, Action<GameObject> callback, Action<GameObject> onInstantiation = null)
        {
            _coroutines.StartCoroutine(InstantiatePrefabFromBundle(GetAssetPath(id), GetBundleForAssetId(id), callback, onInstantiation, parent));
        }
        
        /// <summary>
        /// Each id needs a parent at the same index; the returned loader is disposable.
        /// </summary>
        public IDisposable InstantiatePrefabs(string[] ids, Transform[] parents,Action<Dictionary<string,GameObject>> completeCallback, Action<GameObject> onInstantiation = null)
        {
            if (ids.Length != parents.Length)
            {
                throw new Exception("Mismatch between ids and parents.");
            }
            return new MultiAssetLoader(ids,parents,this,completeCallback,onInstantiation);
        }
        
        /// <summary>
        /// All prefabs share the one parent.
        /// </summary>
        public IDisposable InstantiatePrefabs(string[] ids, Transform parent,Action<Dictionary<string,GameObject>> completeCallback, Action<GameObject> onInstantiation = null)
        {
            return new MultiAssetLoader(ids,parent,this,completeCallback,onInstantiation);
        }

        public void DestroyInstance(Object obj)
        {
            // Object.Destroy defers the destruction until after the current Update loop.
            Object.Destroy(obj);
        }

        /// <summary>
        /// Resolves the hash from the memo or by downloading the .hash file, then reuses or
        /// downloads the bundle file at AssetBundles/&lt;id&gt;/&lt;hash&gt;. It loads that file
        /// from disk, extracts its text assets and calls onBundleLoaded. A failure calls
        /// errorCallback and ends the coroutine without calling onBundleLoaded.
        /// </summary>
        private IEnumerator LoadBundleCoroutine(string bundleId,string bundleUrl, Action<AssetBundle> onBundleLoaded, Action<float> progressionCallback, Action<string> errorCallback)
        {
            // Stays empty when the hash comes from the memo, so in that case no older extraction
            // folders are deleted.
            string[] previousBundles = new string[0];
            var progress = .0f;
            Logger.RalteroLog.LogDebug("AssetDownload: Getting hash information for assetbundle " + bundleId);
            // Starts the idle timer that each rise in progress resets.
            var timeWhenUpdated = Time.realtimeSinceStartup;
            bool timeout = false;
            Hash128 hash;
            if (_idToBundleHash.TryGetValue(bundleId, out var currentBundleHash))
            {
                Logger.RalteroLog.LogDebug("AssetDownload: Hash information for " + bundleId + " already present");
                hash = currentBundleHash;
            }
            else
            {
                var request = UnityWebRequest.Get(bundleUrl + bundleId + BundleHashFileExtension);
                var operation = request.SendWebRequest();
                progress = 0f;
                while (!operation.isDone)
                {
                    // Abort makes the request finish, so the loop ends on a following frame with
                    // timeout set.
                    if (Time.realtimeSinceStartup - timeWhenUpdated > _downloadTimeoutInSeconds)
                    {
                        timeout = true;
                        request.Abort();
                    }
                    if (request.downloadProgress > 0)
                    {
                        if (request.downloadProgress > progress)
                        {
                            timeWhenUpdated = Time.realtimeSinceStartup;
                            progress = request.downloadProgress;
                            progressionCallback?.Invoke(progress/100f);
                        }
                    }
                    yield return null;
                }

                if (timeout)
                {
                    Logger.RalteroLog.LogError(
                        "AssetDownload: Failed to download hash file for bundle '{0}' from url '{1}'. Error: '{2}'. Progress: '{3}'. Downloaded bytes: '{4}'. Response code: '{5}'.",
                        bundleId, bundleUrl, "Timeout", request.downloadProgress,
                        request.downloadedBytes, request.responseCode);
                    errorCallback?.Invoke("Timeout");
                    yield break;
                }
                if (request.isNetworkError || request.isHttpError)
                {
                    Logger.RalteroLog.LogError(
                        "AssetDownload: Failed to download hash file for bundle '{0}' from url '{1}'. Error: '{2}'. Progress: '{3}'. Downloaded bytes: '{4}'. Response code: '{5}'.",
                        bundleId, bundleUrl, request.error, request.downloadProgress,
                        request.downloadedBytes, request.responseCode);
                    errorCallback?.Invoke("Failed to download hash file of assetbundle " + bundleId);
                    yield break;
                }
                // The hash is computed from the file's text, not parsed from it, so any change to
                // the .hash contents gives a new hash and a new bundle file name.
                hash = Hash128.Compute(request.downloadHandler.text);
                // Stored only after a successful fetch, so a failed hash download is retried on
                // the next load, while a later bundle download failure keeps the hash.
                _idToBundleHash.Add(bundleId, hash);
                // Listed before the new file exists, so only earlier versions can be returned.
                previousBundles = GetPreviousBundleVersions(bundleId);
                Logger.RalteroLog.LogDebug("AssetDownload: Hash information for " + bundleId + " downloaded");
            }
            
            // For bundle "ui" with hash h this is persistentDataPath/AssetBundles/ui/h.
            string bundlePath = GetBundlePath(bundleId, hash);
            if (File.Exists(bundlePath))
            {
                // An empty file at the final path is treated as missing and deleted, so it is
                // downloaded again.
                if (new FileInfo(bundlePath).Length == 0)
                {
                    File.Delete(bundlePath);
                }
            }

            if (!File.Exists(bundlePath))
            {
                var downloadBundleUrl = bundleUrl + bundleId;
                Logger.RalteroLog.LogDebug("AssetDownload: Getting information for assetbundle " + bundleId);
                // A HEAD request returns only headers, which the range-support and size checks
                // below need before any bundle data is fetched.
                var request = UnityWebRequest.Head(downloadBundleUrl);
                var operation = request.SendWebRequest();
                progress = 0f;
                timeout = false;
                timeWhenUpdated = Time.realtimeSinceStartup;
                while (!operation.isDone)
                {
                    if (Time.realtimeSinceStartup - timeWhenUpdated > _downloadTimeoutInSeconds)
                    {
                        timeout = true;
                        request.Abort();
                    }
                    if (request.downloadProgress > 0)
                    {
                        if (request.downloadProgress > progress)
                        {
                            timeWhenUpdated = Time.realtimeSinceStartup;
                            progress = request.downloadProgress;
                            progressionCallback?.Invoke(progress/100f);
                        }
                    }
                    yield return null;
                }

                if (timeout)
                {
                    Logger.RalteroLog.LogError(
                        "AssetDownload: Failed to download information for assetbundle  '{0}' from url '{1}'. Error: '{2}'. Progress: '{3}'. Downloaded bytes: '{4}'. Response code: '{5}'.",
                        bundleId, bundleUrl, "Timeout", request.downloadProgress,
                        request.downloadedBytes, request.responseCode);
                    errorCallback?.Invoke("Timeout");
                    yield break;
                }
                if (request.isNetworkError || request.isHttpError)
                {
                    Logger.RalteroLog.LogError(
                        "Failed to download information for assetbundle '{0}' from url '{1}'. Error: '{2}'. Progress: '{3}'. Downloaded bytes: '{4}'. Response code: '{5}'.",
                        bundleId, bundleUrl, request.error, request.downloadProgress,
                        request.downloadedBytes, request.responseCode);
                    errorCallback?.Invoke("Failed to download information of assetbundle " + bundleId);
                    yield break;
                }
                // Resuming depends on Range requests, so a server that does not advertise byte
                // ranges is rejected rather than downloaded whole.
                if (request.GetResponseHeader("Accept-Ranges") != "bytes")
                {
                    Logger.RalteroLog.LogError("AssetDownload: File " + downloadBundleUrl + " does not accept ranged downloads");
                    errorCallback?.Invoke("File " + downloadBundleUrl + " does not accept ranged downloads");
                    yield break;
                }
                // Convert.ToInt64 turns a missing header (null) into 0, so a response without
                // Content-Length also fails at the check below.
                long contentLength = Convert.ToInt64(request.GetResponseHeader("Content-Length"));
                if (contentLength == 0)
                {
                    Logger.RalteroLog.LogHandledException(new Exception("AssetDownload: Error. Bundle  " + downloadBundleUrl + " file size is 0"));
                    errorCallback?.Invoke("Bundle  " + downloadBundleUrl + " file size is 0");
                    yield break;
                }
                string tempFolder = GetDownloadTempFolder(bundleId);
                if (!Directory.Exists(tempFolder))
                {
                    Directory.CreateDirectory(tempFolder);
                }

                
                string tempFile = GetDownloadTempPath(bundleId, hash);
                Logger.RalteroLog.LogDebug("AssetDownload: Downloading assetbundle from " + downloadBundleUrl);
                // The handler writes into the temp file for this hash; when that file already
                // counts as complete from an earlier attempt, no request is sent.
                var buffer = new TempDownloadHandler(tempFile,contentLength);
                if (!buffer.IsFileCompleted)
                {
                    request = new UnityWebRequest(downloadBundleUrl, UnityWebRequest.kHttpVerbGET, buffer, null);
                    // Requests only the bytes not yet on disk; with 1000 bytes saved of a
                    // 5000-byte bundle the header is "bytes=1000-5000".
                    request.SetRequestHeader("Range", $"bytes={buffer.InitialFileSize}-{contentLength}");
                    operation = request.SendWebRequest();
                    timeout = false;
                    timeWhenUpdated = Time.realtimeSinceStartup;
                    while (!operation.isDone)
                    {
                        if (Time.realtimeSinceStartup - timeWhenUpdated > _downloadTimeoutInSeconds)
                        {
                            timeout = true;
                            request.Abort();
                        }
                        if (request.downloadProgress > 0)
                        {
                            if (request.downloadProgress > progress)
                            {
                                timeWhenUpdated = Time.realtimeSinceStartup;
                                progress = request.downloadProgress;
                                progressionCallback?.Invoke(progress);
                            }
                        }
                        yield return null;
                    }

                    if (timeout)
                    {
                        Logger.RalteroLog.LogError(
                            "AssetDownload: Failed to download data from assetbundle  '{0}' from url '{1}'. Error: '{2}'. Progress: '{3}'. Downloaded bytes: '{4}'. Response code: '{5}'.",
                            bundleId, bundleUrl, "Timeout", request.downloadProgress,
                            request.downloadedBytes, request.responseCode);
                        errorCallback?.Invoke("Timeout");
                        // The handler is closed on each exit path so the partial temp file is
                        // released and can be resumed by a later attempt.
                        buffer.Close();
                        yield break;
                    }
                    if (request.isNetworkError || request.isHttpError)
                    {
                        Logger.RalteroLog.LogError(
                            "AssetDownload: Failed to download data from assetbundle '{0}' from url '{1}'. Error: '{2}'. Progress: '{3}'. Downloaded bytes: '{4}'. Response code: '{5}'.",
                            bundleId, bundleUrl, request.error, request.downloadProgress,
                            request.downloadedBytes, request.responseCode);
                        buffer.Close();
                        errorCallback?.Invoke("Failed to download data of assetbundle " + bundleId);
                        yield break;
                    }

                }
                // Closing before the move releases the temp file's handle.
                buffer.Close();
                string bundleFolder = GetBundleFolder(bundleId);
                if (!Directory.Exists(bundleFolder))
                {
                    Directory.CreateDirectory(bundleFolder);
                }
                // Moved only after the download finished; the destination was confirmed absent
                // above and its folder now exists.
                File.Move(tempFile, bundlePath);
                // The per-bundle temp folder and anything left in it are removed only while the
                // download client list is empty.
                if (_downloadClients.Count == 0)
                {
                    Directory.Delete(tempFolder,true);
                }
                Logger.RalteroLog.LogDebug("AssetDownload:  File "+ tempFile + " downloaded and saved to " + bundlePath);
            }
            else
            {
                Debug.Log("AssetDownload: File " + bundlePath + " already present on the device. Will not be downloaded");
            }
            // LoadFromFile reads the bundle synchronously on this frame.
            var bundle = AssetBundle.LoadFromFile(bundlePath);
            // Text assets are extracted before onBundleLoaded, so GetPathToCachedFile can return
            // their paths by the time load callbacks run.
            yield return ProcessBinaryFileFromBundle(bundleId, hash, previousBundles, bundle);
            onBundleLoaded(bundle);
        }

        /// <summary>
        /// Downloads through UnityWebRequestAssetBundle. With a known hash the bundle goes into
        /// Unity's cache under that version, so a repeat load with the same hash is served from the
        /// cache. If the hash fetch fails, loading still goes ahead without a version.
        /// </summary>
        private IEnumerator LoadBundleFromStreamingAssetsCoroutine(string bundleId, string bundleUrl, Action<AssetBundle> onBundleLoaded, Action<float> progressionCallback, Action<string> errorCallback)
        {
            Hash128? hash = null;
            Hash128? previousHash = null;
            UnityWebRequestAsyncOperation operation;
            float progress;
            if (_idToBundleHash.TryGetValue(bundleId, out var currentBundleHash))
            {
                hash=currentBundleHash;
            }
            else
            {
                // Here the request's own timeout property bounds the hash fetch, which counts
                // total request time rather than time without progress.
                using var hashRequest = UnityWebRequest.Get(bundleUrl + bundleId + BundleHashFileExtension);
                hashRequest.timeout = _downloadTimeoutInSeconds; 
                operation = hashRequest.SendWebRequest();
                progress = 0f;
                while (!operation.isDone)
                {
                    if (hashRequest.downloadProgress > 0)
                    {
                        if (hashRequest.downloadProgress > progress)
                        {
                            progress = hashRequest.downloadProgress;
                            progressionCallback?.Invoke(progress/100f);
                        }
                    }
                    yield return null;
                }
                // A failed hash fetch is only logged; hash stays null and nothing is memoized, so
                // the next load tries the hash again.
                if (hashRequest.isNetworkError || hashRequest.isHttpError)
                {
                    Logger.RalteroLog.LogError(
                        "Failed to download hash file for bundle '{0}' from url '{1}'. Error: '{2}'. Progress: '{3}'. Downloaded bytes: '{4}'. Response code: '{5}'.",
                        bundleId, bundleUrl, hashRequest.error, hashRequest.downloadProgress,
                        hashRequest.downloadedBytes, hashRequest.responseCode);
                }
                else
                {
                    hash = Hash128.Compute(hashRequest.downloadHandler.text);
                    _idToBundleHash.Add(bundleId, (Hash128) hash);
                    List<Hash128> bundleVersions = new List<Hash128>();
                    // Lists versions already cached under this bundle name; the first becomes the
                    // previous hash whose extraction folder is removed if a new one has to be
                    // created.
                    Caching.GetCachedVersions(bundleId, bundleVersions);
                    if (bundleVersions.Count > 0)
                    {
                        previousHash = bundleVersions[0];
                    }
                }
            }
            // The using declaration disposes the request when the coroutine finishes, including on
            // yield break.
            using var bundleRequest = GetBundleRequest(bundleId, bundleUrl,hash);
            var timeWhenItWasLastUpdated = Time.realtimeSinceStartup;
            bool timeout = false;
            operation = bundleRequest.SendWebRequest();
            progress = 0f;
            while (!operation.isDone)
            {
                if (Time.realtimeSinceStartup - timeWhenItWasLastUpdated > _downloadTimeoutInSeconds)
                {
                    timeout = true;
                    bundleRequest.Abort();
                }
                // Progress must pass 1% before it counts, so the idle timer is not reset by the
                // smallest early reports.
                if (bundleRequest.downloadProgress > 0.01f)
                {
                    if (bundleRequest.downloadProgress > progress)
                    {
                        timeWhenItWasLastUpdated = Time.realtimeSinceStartup;
                        progress = bundleRequest.downloadProgress;
                        progressionCallback?.Invoke(progress);
                    }
                }
                yield return null;
            }
            if (timeout)
            {
                Logger.RalteroLog.LogError(
                    "Failed to download bundle '{0}' from url '{1}'. Error: '{2}'. Progress: '{3}'. Downloaded bytes: '{4}'. Response code: '{5}'.",
                    bundleId, bundleUrl, "Timeout", bundleRequest.downloadProgress,
                    bundleRequest.downloadedBytes, bundleRequest.responseCode);
                errorCallback?.Invoke("Timeout");
                yield break;
            }
            if (bundleRequest.isNetworkError || bundleRequest.isHttpError)
            {
                Logger.RalteroLog.LogError(
                    "Failed to download bundle '{0}' from url '{1}'. Error: '{2}'. Progress: '{3}'. Downloaded bytes: '{4}'. Response code: '{5}'.",
                    bundleId, bundleUrl, bundleRequest.error, bundleRequest.downloadProgress,
                    bundleRequest.downloadedBytes, bundleRequest.responseCode);
                errorCallback?.Invoke(bundleRequest.error);
                yield break;
            }
            string[] previousBundles = new string[0];
            if (previousHash != null)
            {
                // Hash128.ToString gives the string used as an extraction folder name, matching
                // the folder ProcessBinaryFileFromBundle creates for a hash.
                previousBundles = new string[1] {previousHash.Value.ToString()};
            }
            // The bundle is taken from the request's handler before the using declaration disposes
            // the request.
            var bundle = DownloadHandlerAssetBundle.GetContent(bundleRequest);
            // Text assets are extracted only when a hash is known, since the extraction folder is
            // named by it.
            if (hash != null)
            {
                yield return ProcessBinaryFileFromBundle(bundleId, hash.Value, previousBundles, bundle);
            }
            onBundleLoaded(bundle);
        }
        
        /// <summary>
        /// Extracts each TextAsset to persistentDataPath/&lt;hash&gt;/&lt;name&gt; when that folder
        /// is missing; a later load with the same hash only re-registers the files found there and
        /// leaves the bundle's assets unloaded.
        /// </summary>
        private IEnumerator ProcessBinaryFileFromBundle(string bundleId, Hash128 hash, string[] previousBundles, AssetBundle bundle)
        {
            var cachedPath = Path.Combine(Application.persistentDataPath, hash.ToString());
            // An existing folder means extraction already ran for this hash.
            if (Directory.Exists(cachedPath))
            {
                var cachedFiles = Directory.GetFiles(cachedPath);
                foreach (var scriptFile in cachedFiles)
                {
                    _binaryFileToFilePath[Path.GetFileName(scriptFile)] = scriptFile;
                }
            }
            else
            {
                // Each listed earlier version's folder, if it exists, is removed before the new
                // extraction.
                foreach (var previous in previousBundles)
                {
                    var previousPath = Path.Combine(Application.persistentDataPath, previous);
                    if (Directory.Exists(previousPath))
                    {
                        Directory.Delete(previousPath, true);
                    }
                }
                var request = bundle.LoadAllAssetsAsync<TextAsset>();
                
                yield return request;
                var scriptAssets = request.allAssets;
                // A bundle without text assets creates no folder, so its assets are loaded and
                // checked again on every load.
                if (scriptAssets.Length > 0)
                {
                    Directory.CreateDirectory(cachedPath);
                    foreach (var asset in scriptAssets)
                    {
                        var textAsset = (TextAsset) asset;
                        var filePath = Path.Combine(cachedPath, textAsset.name);
                        File.WriteAllBytes(filePath, textAsset.bytes);
                        // As in the cached-folder branch above, a text asset of the same name
                        // from another loaded bundle overwrites the entry.
                        _binaryFileToFilePath[textAsset.name] = filePath;
                        // DestroyImmediate with allowDestroyingAssets set frees the loaded text
                        // asset once its bytes are on disk.
                        Object.DestroyImmediate(asset, true);
                    }
                }
            }
        }
        
        private string GetBundleFolder(string bundleId)
        {
            return Path.Combine(AssetBundlesPath, bundleId);
        }
        
        private string GetBundlePath(string bundleId, Hash128 hash)
        {
            return  Path.Combine(AssetBundlesPath, bundleId, hash.ToString());
        }
        
        private string GetDownloadTempFolder(string bundleId)
        {
            return Path.Combine(TempAssetBundlesPath, bundleId);
        }
        private string GetDownloadTempPath(string bundleId,Hash128 hash)
        {
            return  Path.Combine(TempAssetBundlesPath,bundleId,hash.ToString());
        }

        /// <summary>
        /// Returns an empty array instead of throwing when the folder is missing or unreadable;
        /// Directory.GetFiles yields full file paths.
        /// </summary>
        private string[] GetPreviousBundleVersions(string bundleID)
        {
            try
            {
                return Directory.GetFiles(Path.Combine(AssetBundlesPath, bundleID));
            }
            catch
            {
                return new string[0];
            }
        }

        /// <summary>
        /// Returns null for any name not extracted or registered in this session.
        /// </summary>
        public string GetPathToCachedFile(string fileId)
        {
            string filePath;
            if (_binaryFileToFilePath.TryGetValue(fileId, out filePath))
            {
                return filePath;
            }
            return null;
        }
        
        /// <summary>
        /// With a hash the request uses Unity's versioned bundle cache; without one it is a plain
        /// bundle download.
        /// </summary>
        private UnityWebRequest GetBundleRequest(string bundleId,string bundleURL, Hash128? hash)
        {
            if (hash != null)
            {
                return UnityWebRequestAssetBundle.GetAssetBundle(bundleURL+bundleId, hash.Value);
            }

            return UnityWebRequestAssetBundle.GetAssetBundle(bundleURL + bundleId);
        }

        /// <summary>
        /// Loads the prefab asynchronously, instantiates it under the optional parent through the
        /// injected instantiator, and waits for initializable components before reporting. A null
        /// instance is passed as null to both the event and the callback.
        /// </summary>
        private IEnumerator InstantiatePrefabFromBundle(string assetPath, AssetBundle bundle, Action<GameObject> callback, Action<GameObject> onInstantiation, Transform parentTransform = null)
        {
            var assetRequest = bundle.LoadAssetAsync<GameObject>(assetPath);

            yield return assetRequest;

            var instance = _instantiator.InstantiatePrefab(assetRequest.asset,parentTransform);
            if (instance == null)
            {
                OnPrefabInstantiated?.Invoke(null);
                callback?.Invoke(null);
                yield break;
            }
            onInstantiation?.Invoke(instance);
            // One frame passes after onInstantiation so components can start before their states
            // are read; the instance may be destroyed in that frame, so it is checked again.
            yield return null;
            if (instance != null)
            {
                var initializables = instance.GetComponentsInChildren<IInitializableAsset>();
                var totalInits = initializables.Length;
                var completedInits = 0;
                // Counts Ready components afresh each frame and waits while any is not Ready; with
                // none found the loop is skipped. For example, three components with two ready
                // give 2 against 3, so it waits another frame.
                while (totalInits!=completedInits)
                {
                    completedInits = 0;
                    for (int i = 0; i < totalInits; i++)
                    {
                        if (initializables[i].State == InitializationState.Ready)
                        {
                            completedInits++;
                        }
                    }
                    yield return null;
                }
            }
            OnPrefabInstantiated?.Invoke(instance);
            callback?.Invoke(instance);
        }

        /// <summary>
        /// Unlike InstantiatePrefabFromBundle, only the root's initializable component is awaited
        /// and OnPrefabInstantiated is not raised. A null instance logs an exception and the
        /// callback is never called.
        /// </summary>
        private IEnumerator InstantiatePrefabFromBundleInContext(DiContainer contextContainer, string assetPath, AssetBundle bundle, Action<GameObject> callback, Action<GameObject> onInstantiation, Transform parentTransform = null)
        {
            var assetRequest = bundle.LoadAssetAsync<GameObject>(assetPath);

            yield return assetRequest;

            var instance = contextContainer.InstantiatePrefab(assetRequest.asset,parentTransform);
            onInstantiation?.Invoke(instance);
            yield return null;
            if (instance != null)
            {
                var initializable = instance.GetComponent<IInitializableAsset>();
                if (initializable != null && initializable.State != InitializationState.Ready)
                {
                    while (initializable.State != InitializationState.Ready)
                    {
                        yield return null;
                    }
                }
                callback?.Invoke(instance);
            }
            else
            {
                Logger.RalteroLog.LogHandledException(new Exception("Failed to load asset: "+assetPath));
            }
        }

        private IEnumerator InstantiateAssetFromBundle<T>(string assetPath, AssetBundle bundle, Action<T> callback = null) where T : Object
        {
            var assetRequest = bundle.LoadAssetAsync<T>(assetPath);
            yield return assetRequest;
            // The cast passes null to the callback when no asset of type T is found at the path.
            callback?.Invoke((T) assetRequest.asset);
        }

        public bool AssetExists(string id)
        {
            // Lower-cased like the lookups; stays true after the owning bundle is unloaded, since
            // index entries are kept.
            id = id.ToLower();
            return _assetIdToBundleId.ContainsKey(id);
        }

        public bool BundleIsLoaded(string id)
        {
            // Matches the bundle id exactly, without lower-casing.
            return _idToBundle.ContainsKey(id);
        }

        /// <summary>
        /// Clears the hash memo and Unity's cache, so the next load of each bundle fetches its
        /// .hash again; files under AssetBundlesPath and extracted text folders are not removed
        /// here.
        /// </summary>
        public void CleanBundleCache()
        {
            _idToBundleHash.Clear();
            Caching.ClearCache();
            Logger.RalteroLog.LogDebug("Cleaned bundle cache: " + Caching.currentCacheForWriting.path);
        }
    }
}
