namespace Frame.AssetLoading
{
    /// <summary>
    /// Names the default asset loading service as an id source, e.g. in an IdFilter.
    /// </summary>
    public class AssetLoadingServiceProvider
    {
    }

    /// <summary>
    /// Names the asset loading service used on small screens as an id source.
    /// </summary>
    public class AssetLoadingServiceSmall
    {
    }

    /// <summary>
    /// Names the service chosen by screen size: SMALL on small screens, DEFAULT otherwise.
    /// </summary>
    public class AssetLoadingSizeServiceProvider<SMALL, DEFAULT>
    {
    }
}
