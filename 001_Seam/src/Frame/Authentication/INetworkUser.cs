/*
 * Network user identity that exposes only a read-only Id.
 */
namespace Frame.Authentication
{
	public interface INetworkUser
	{
		string Id { get; }
	}
}
