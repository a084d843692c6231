namespace Frame.Authentication
{
	/// <summary>
	/// Fired by UserService after the user has logged out.
	/// </summary>
	public class UserLogOutSignal
	{
	}

	/// <summary>
	/// Fired by UserService after the guest account was upgraded to, or replaced by, a Facebook
	/// account.
	/// </summary>
	public class UserFBUpgradeSignal
	{
	}
}
