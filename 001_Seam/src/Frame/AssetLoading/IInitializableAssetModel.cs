using System;

namespace Frame.AssetLoading
{
	/// <summary>
	/// An asset is Initializing until its post-download processing is done, and Ready afterwards.
	/// </summary>
	public enum InitializationState
	{
		Initializing,
		Ready
	}
	
	/// <summary>
	/// Models that act as the representation of initializable assets i.e. assets that need processing or further downloading after retrieval
	/// </summary>
	public interface IInitializableAssetModel: IInitializableAsset
	{
		new InitializationState State { set; }
	}
	
	/// <summary>
	/// Assets that need processing or further downloading after retrieval
	/// </summary>
	public interface IInitializableAsset
	{
		InitializationState State { get; }
		/// <summary>
		/// Raised when the asset becomes usable. The asset passes itself, so one handler can serve
		/// several assets.
		/// </summary>
		event Action<IInitializableAsset> Ready;
	}
}
