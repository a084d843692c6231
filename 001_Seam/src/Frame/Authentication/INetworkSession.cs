/*
 * A session holds its user, a settable token and IsValid, and the analytics service checks IsValid
 * before sending the token.
 */
namespace Frame.Authentication
{
	using SDK = Seam.SDK.authorization.Result;

	public interface INetworkSession
	{
	    INetworkUser CurrentUser { get; }
		string SessionToken { get; set; }
		bool IsValid { get; }
		
	}
}
