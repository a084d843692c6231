/*
 * Implements IImageLoadingService with empty methods: no download starts, no cache is touched and
 * no callback is ever invoked, so callers waiting on a result get none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Frame.AssetLoading.Mocks
{
    public class ImageLoadingServiceMock : IImageLoadingService
    {
        public void DownloadImage(string url, string serviceFolder, Action<Texture2D> callback, bool caching = true)
        {
        }

        public void DownloadImages(List<string> urls, string serviceFolder, Action<Dictionary<string, Texture2D>> callback,
            bool caching = true)
        {
        }

        public void CleanCache()
        {
        }
    }
}
