/*
 * Chooses where a bundle comes from: a remote download, StreamingAssets, or Virtual.
 */
namespace Frame.AssetLoading {
	public enum BundleLoadingMode {
		DownloadFromRemote,
		FromStreamingAssets,
		Virtual
	}
}
