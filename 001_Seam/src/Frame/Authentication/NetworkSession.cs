namespace Frame.Authentication
{
	/// <summary>
	/// A server session: the logged-in user and the token that signs their calls. It is valid while
	/// it holds a token.
	/// </summary>
	public class NetworkSession : INetworkSession
	{
		/// <summary>
		/// A session with no user and no token. Each read gives a new instance, so setting a token on
		/// one never changes another.
		/// </summary>
		public static INetworkSession InvalidSession => new NetworkSession(null, null);

		public INetworkUser CurrentUser { get; }
		public string SessionToken { get; set; }
		public bool IsValid => !string.IsNullOrEmpty(SessionToken);

		public NetworkSession(INetworkUser currentUser, string sessionToken)
		{
			CurrentUser = currentUser;
			SessionToken = sessionToken;
		}
	}
}
