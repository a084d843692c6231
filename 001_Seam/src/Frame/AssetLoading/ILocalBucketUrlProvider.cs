namespace Frame.AssetLoading
{
    /// <summary>
    /// Url to the dir under StreamingAssets with prebuilt bundles
    /// </summary>
    public interface ILocalBucketUrlProvider
    {
        /// <summary>
        /// Returns the StreamingAssets folder that holds the bundles shipped with the app.
        /// </summary>
        string GetLocalBucketUrl();
    }
}
