/*
 * Downloads textures from URLs on coroutines and keeps a disk copy of each one under
 * persistentDataPath/cache-images/<serviceFolder>. Each URL maps to a file named by the hex form
 * of its string hash code, and when that file exists it is read through a file URL instead of the
 * network. SetupCache builds those paths and wipes the service folder once when a requested URL
 * has no cached file. Single and batch downloads share the same coroutine, and the batch callback
 * runs once every distinct URL has a result, which is null on failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Frame.Utils;
using System.IO;
using Frame.Logger;
using UnityEngine;
using UnityEngine.Networking;
using Zenject;
using System.Linq;
using ModestTree;

namespace Frame.AssetLoading
{
    // Handles image donwloading from url and caching
    public class ImageLoadingService : IImageLoadingService
    {
        private static readonly char Slash = Path.DirectorySeparatorChar;
        private static readonly string CacheFolderPath = $"{Application.persistentDataPath}{Slash}cache-images";
        private readonly CoroutineProxy _coroutines;

        public ImageLoadingService(CoroutineProxy coroutines)
        {
            _coroutines = coroutines;
        }

        public void DownloadImage(string url, string serviceFolder, Action<Texture2D> callback, bool caching = true)
        {
            if (string.IsNullOrEmpty(url))
            {
                // A null or empty URL reports null at once and starts no coroutine.
                callback?.Invoke(null);
                return;
            }

            var startTime = Time.realtimeSinceStartup;

            var urlList = new List<string> {url};
            // SetupCache gets a one-item list here, so the only path is at index 0.
            var filePaths = SetupCache(urlList, $"{CacheFolderPath}{Slash}{serviceFolder}", caching);
            var filePath = filePaths[0];

            _coroutines.StartCoroutine(WebRequestLoadTexture(url, filePath, texture =>
            {
                RalteroLog.LogDebug($"Image downloaded in {(Time.realtimeSinceStartup - startTime) * 1000} ms");
                callback?.Invoke(texture);
                filePaths.Clear();
            }, caching));
        }

        public void DownloadImages(List<string> urls, string serviceFolder, Action<Dictionary<string, Texture2D>> callback,
            bool caching = true)
        {
            var texturesByUrl = new Dictionary<string, Texture2D>();

            var cleanedUrls = new List<string>(urls);
            // Null and empty entries are dropped; if none are left, the callback gets an empty
            // dictionary at once.
            cleanedUrls.RemoveAll(string.IsNullOrEmpty);

            if (cleanedUrls.IsEmpty())
            {
                callback?.Invoke(texturesByUrl);
                return;
            }

            var startTime = Time.realtimeSinceStartup;

            // Duplicates are collapsed so each URL is fetched once and the count check below can
            // be met: ["a", "a", "b"] gives two requests and a callback with two keys.
            var uniqueUrls = cleanedUrls.Distinct().ToList();
            var filePaths = SetupCache(uniqueUrls, $"{CacheFolderPath}{Slash}{serviceFolder}", caching);

            for (var i = 0; i < uniqueUrls.Count; i++)
            {
                var url = uniqueUrls[i];
                _coroutines.StartCoroutine(WebRequestLoadTexture(url, filePaths[i], texture =>
                {
                    // Failures store null under their URL, so they still count toward completion
                    // and the callback runs when the last distinct URL reports.
                    texturesByUrl[url] = texture;
                    if (texturesByUrl.Count == uniqueUrls.Count)
                    {
                        RalteroLog.LogDebug($"Images downloaded in {(Time.realtimeSinceStartup - startTime) * 1000} ms");
                        callback?.Invoke(texturesByUrl);
                        filePaths.Clear();
                    }
                }, caching));
            }
        }

        /// <summary>
        ///     This will delete the entire cache folder.
        /// </summary>
        public void CleanCache()
        {
            // Deletes every service folder recursively; does nothing if the cache folder does not
            // exist.
            if (!Directory.Exists(CacheFolderPath))
            {
                return;
            }
            var directory = new DirectoryInfo(CacheFolderPath);
            directory.Delete(true);
        }

        private IEnumerator WebRequestLoadTexture(string url, string filePath, Action<Texture2D> callback, bool caching)
        {
            // Whether the file exists decides the source: a cached file is read locally, otherwise
            // the URL is fetched from the web.
            var useCached = File.Exists(filePath);
            var webRequest = GetCachedWebRequest(url, filePath, useCached);
            
            yield return webRequest.SendWebRequest();


            // Cache runs before the error check, so a failed read of a cached file deletes it and
            // the next request for that URL goes to the web.
            if (caching)
            {
                Cache(webRequest, filePath, !useCached);
            }
            
            if (!string.IsNullOrEmpty(webRequest.error))
            {
                RalteroLog.LogWarning($"Failed to download image from url '{url}'. Error: '{webRequest.error}'");
                callback?.Invoke(null);
                yield break;
            }
            callback?.Invoke(DownloadHandlerTexture.GetContent(webRequest));
        
        }

        private UnityWebRequest GetCachedWebRequest(string url, string filePath, bool useCached)
        {
            return useCached
                ? UnityWebRequestTexture.GetTexture($"file:{Slash}{Slash}{filePath}")
                : UnityWebRequestTexture.GetTexture(url.Replace("http://", "https://"));
        }

        /// <summary>
        /// A web argument of true means the response came from the network. Successful web
        /// responses are written to disk, with write errors only logged, and failed local reads
        /// delete the cached file; failed web responses and successful local reads change nothing.
        /// </summary>
        private void Cache(UnityWebRequest webRequest, string filePath, bool web)
        {
            if (webRequest.error == null)
            {
                if (web)
                {
                    try
                    {
                        File.WriteAllBytes(filePath, webRequest.downloadHandler.data);
                    }
                    catch (Exception e)
                    {
                        Debug.LogWarning(e.Message);
                    }
                }
            }
            else
            {
                if (!web)
                {
                    File.Delete(filePath);
                }
            }
        }

        /// <summary>
        /// Deletes only the files directly inside the folder, not its subfolders.
        /// </summary>
        private void CleanServiceFolder(string folderPath)
        {
            if (!Directory.Exists(folderPath))
            {
                return;
            }

            var directory = new DirectoryInfo(folderPath);
            var files = directory.GetFiles();
            foreach (var file in files)
            {
                file.Delete();
            }
        }

        private List<string> SetupCache(List<string> urls, string serviceFolderPath, bool caching)
        {
            var filePaths = new List<string>();
            var cleanCache = false;
            // A folder created here is empty, so cleaning is marked as already done and will not
            // run.
            if (!Directory.Exists(CacheFolderPath))
            {
                Directory.CreateDirectory(CacheFolderPath);
                cleanCache = true;
            }

            if (!Directory.Exists(serviceFolderPath) && caching)
            {
                Directory.CreateDirectory(serviceFolderPath);
                cleanCache = true;
            }

            foreach (var url in urls)
            {
                // The hash code is formatted as uppercase hex: 255 gives "FF" and -1 gives
                // "FFFFFFFF".
                var fileName = $"{url.GetHashCode():X}";
                var filePath = $"{serviceFolderPath}{Slash}{fileName}";

                filePaths.Add(filePath);
                // The first URL without a cached file wipes the service folder once. Files of URLs
                // earlier in the same list go too and are downloaded again, since each coroutine
                // checks for its file only when it starts.
                if (cleanCache || File.Exists(filePath)) continue;

                CleanServiceFolder(serviceFolderPath);
                cleanCache = true;
            }

            return filePaths;
        }
    }
}
