/*
 * Payload classes for the app, GDPR, login, legal, startup and prebootstrap signals declared in
 * AnalyticsMonoInstaller. Empty classes only mark that an event happened, and the others carry
 * public fields filled in by whoever fires them.
 */
namespace Frame.Analytics {
	
	
	//App
	public class AppStartedSignal {
		public string FromWhere;
	}

	public class BundlesDownloadedSignal {
		public long DownloadDurationMs;
	}

	//GDPR
	public class GDPRPopupOpenedSignal {}
	public class GDPRConsentAcceptedSignal {}

	//Login
	public class LoginScreenOpenedSignal {}
	public class LoginFacebookSelectedSignal {}
	public class LoginAppleSelectedSignal {}
	public class LoginGuestSelectedSignal {}
	/// <summary>
	/// AutoLogin and FbUpgrade are independent flags that sit beside the free-form LoginType
	/// string.
	/// </summary>
	public class LoginBeginsSignal
	{
		public string LoginType;
		public bool AutoLogin;
		public bool FbUpgrade;
	}
	public class LoginSuccessSignal {}
	public class LoginFailedSignal
	{
		public string Error;
	}
	//ToS
	public class ToSPopupOpenedSignal {}
	public class ToSConsentAcceptedSignal {}
	public class LegalValidationCompleteSignal
	{
		public string DocumentIds;
	}
	
	//Startup
	public class StartupCompletesSignal
	{
		public string DestinationScreen;
	}
	
	//PrebootStrap
	public class PrebootStrapBeginSignal
	{
		public string userId;
	}
	public class PrebootStrapSuccessSignal
	{
		public string userId;
	}
	/// <summary>
	/// This is the only prebootstrap payload with error details, and all four prebootstrap signals
	/// share userId.
	/// </summary>
	public class PrebootStrapFailSignal
	{
		public string userId;
		public string errorCode;
		public string errorMessage;
	}
	public class PrebootStrapRetrySignal
	{
		public string userId;
	}
}
