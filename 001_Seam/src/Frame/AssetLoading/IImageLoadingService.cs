/*
 * Downloads one texture or a batch of textures by URL into a named service folder, with caching on
 * by default. CleanCache clears that cache.
 */
using System.Collections.Generic;

namespace Frame.AssetLoading {
	public interface IImageLoadingService {
		void DownloadImage(string url, string serviceFolder, System.Action<UnityEngine.Texture2D> callback, bool caching = true);
		void DownloadImages(List<string> urls, string serviceFolder, System.Action<Dictionary<string, UnityEngine.Texture2D>> callback, bool caching = true);
		void CleanCache();
	}
}
