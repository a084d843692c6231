namespace Frame.Authentication
{
	/// <summary>
	/// The user a server session belongs to, known by its backend id.
	/// </summary>
	public class NetworkUser : INetworkUser
	{
		public string Id { get; }

		public NetworkUser(string id)
		{
			Id = id;
		}
	}
}
