/*
 * Supplies the bundle URL, the content bundle URL, and a URL for a given content type and version.
 */
using System;

namespace Frame.AssetLoading
{
    public interface IBundleURLProvider
    {
        String GetBundleURL();
        String GetContentBundleURL();
        string GetVersionedContentTypeURL(string contentType, string version);
    }
}
