using System.IO;
using UnityEngine;

namespace Frame.AssetLoading
{
    public class StreamingAssetsBundleURLProvider : IBundleURLProvider
    {
        private string _filePath;

        public string GetBundleURL()
        {
            // The path is built once and cached; the trailing slash lets callers append bundle
            // names.
            return _filePath ?? (_filePath = Application.streamingAssetsPath + "/");
        }

        public string GetContentBundleURL()
        {
            return GetBundleURL();
        }

        public string GetVersionedContentTypeURL(string contentType, string version)
        {
            // As in the remote provider, the trailing slash keeps appended file names inside the
            // version folder.
            return Path.Combine(GetContentBundleURL(), contentType, version) + "/";
        }
    }
}
