/*
 * Zenject installer that declares the app, GDPR, login, legal, startup, prebootstrap and multiuse
 * popup signals with OptionalSubscriber, so firing one with no listener is not an error. It also
 * binds IAnalyticsService to one shared SeamAnalyticsService. Signals must be declared on the
 * container before anything fires them. The file also defines the three multiuse popup payload
 * classes.
 */
using Zenject;

namespace Frame.Analytics
{
	public class AnalyticsMonoInstaller : MonoInstaller
	{
		public override void InstallBindings()
		{
			//Signals
			Container.DeclareSignal<AnalyticSignal>().OptionalSubscriber();
			// NonLazy builds the service as soon as the container starts. SeamEnvironment,
			// SeamOptions, IAuthenticationService and INetworkDevicesService must therefore
			// already be bound, or startup resolution fails.
			Container.Bind<IAnalyticsService>().To<SeamAnalyticsService>().AsSingle().NonLazy();

			//App
			Container.DeclareSignal<AppStartedSignal>().OptionalSubscriber();
			Container.DeclareSignal<BundlesDownloadedSignal>().OptionalSubscriber();
			
			//GDPR
			Container.DeclareSignal<GDPRPopupOpenedSignal>().OptionalSubscriber();
			Container.DeclareSignal<GDPRConsentAcceptedSignal>().OptionalSubscriber();
			
			//Login
			Container.DeclareSignal<LoginScreenOpenedSignal>().OptionalSubscriber();
			Container.DeclareSignal<LoginFacebookSelectedSignal>().OptionalSubscriber();
			Container.DeclareSignal<LoginAppleSelectedSignal>().OptionalSubscriber();
			Container.DeclareSignal<LoginGuestSelectedSignal>().OptionalSubscriber();
			Container.DeclareSignal<LoginBeginsSignal>().OptionalSubscriber();
			Container.DeclareSignal<LoginSuccessSignal>().OptionalSubscriber();
			Container.DeclareSignal<LoginFailedSignal>().OptionalSubscriber();

			//Legal
			Container.DeclareSignal<ToSPopupOpenedSignal>().OptionalSubscriber();
			Container.DeclareSignal<ToSConsentAcceptedSignal>().OptionalSubscriber();
			Container.DeclareSignal<LegalValidationCompleteSignal>().OptionalSubscriber();
			
			//Startup
			Container.DeclareSignal<StartupCompletesSignal>().OptionalSubscriber();
			
			//Prebootstrap
			Container.DeclareSignal<PrebootStrapBeginSignal>().OptionalSubscriber();
			Container.DeclareSignal<PrebootStrapFailSignal>().OptionalSubscriber();
			Container.DeclareSignal<PrebootStrapRetrySignal>().OptionalSubscriber();
			Container.DeclareSignal<PrebootStrapSuccessSignal>().OptionalSubscriber();

			//Multiuse Popup
			Container.DeclareSignal<MultiusePopupShowSignal>().OptionalSubscriber();
			Container.DeclareSignal<MultiusePopupButtonClickedSignal>().OptionalSubscriber();
			Container.DeclareSignal<MultiusePopupClosedSignal>().OptionalSubscriber();
		}
	}

	/// <summary>
	/// Each popup signal carries the message that was shown, and the click signal also names the
	/// button that was pressed.
	/// </summary>
	public class MultiusePopupShowSignal
	{
		public string message;
	}

	public class MultiusePopupButtonClickedSignal
	{
		public string message;
		public string buttonName;
	}

	public class MultiusePopupClosedSignal
	{
		public string message;
	}
}
