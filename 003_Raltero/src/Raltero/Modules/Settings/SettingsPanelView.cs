using System;
using Facebook.Unity;
using Frame.Authentication;
using Frame.AudioManager;
using Frame.Excel;
using Frame.Logger;
using Frame.ScreenManagement;
using Frame.Sound;
using Frame.Utils;
using Raltero.Modules.Analytics;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.Hud;
using Raltero.Modules.Notifications.Scripts;
using SRF;
using TMPro;
using UI;
using UI.SlotBlitz;
using UI.Sound;
using UniRx;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Zenject;
using Object = UnityEngine.Object;
using Frame.Device;
using Frame.Legal;
using Raltero.Modules.Settings;
using Frame;

namespace Raltero.Modules.Settings
{
	public class SettingsPanelView : PopupScreenView
	{
		private const string ralteroPlayerNewsLinkForFB = "fb://profile/FACEBOOK_PAGE_ID";
		private const string ralteroPrivacyPolicyLink = "http://www.publisher.example/corporate/privacy.html";
		private const string ralteroTermsAndServicesLink = "http://www.publisher.example/corporate/terms.html";
		private const string ralteroPlayerNewsLink = "https://www.facebook.com/example.casino.page";	
		private const string VersionPrefix = "Version ";
		
		[SerializeField]private Button _privacySettingsButton;
		[SerializeField]private TMP_Text _versionText;
		[SerializeField]private Toggle musicToggle;
		[SerializeField]private Toggle sfxToggle;

		[Header("Rate Links")] 
		[SerializeField]
		private string iOsRateLink;
		[SerializeField]
		private string amazonRateLink;
		[SerializeField]
		private string androidRateLink;

		private IWufooHelper _wufooHelper;
		private IAudioManagerService _audioManagerService;
		private IPopupService _popupService;
		private IUserService _userService;
		private IHudController _hudController;
		private IGrandUser _user;
		private SignalBus _bus;
		private IScreenManager _screenManager;
		private ILegalService _legalService;
		
		private const string SettingsPanelTrigger = "settings_panel";
		private string _openPopupTrigger;
		
		[Inject]
		private void Init(IDeviceInfoService deviceInfoService, IWufooHelper wufooHelper, IAudioManagerService audioManagerService, IPopupService popupService, IUserService userService, IHudController hudController, IGrandUser user, SignalBus bus, IScreenManager screenManager, ILegalService legalService)
		{
			_wufooHelper = wufooHelper;
			_audioManagerService = audioManagerService;
			_popupService = popupService;
			_userService = userService;
			_hudController = hudController;
			_user = user;
			_bus = bus;
			_screenManager = screenManager;
			_legalService = legalService;
            
			_versionText.text = VersionPrefix + deviceInfoService.GetDeviceInfo().AppVersion;
			
			musicToggle.isOn = !_audioManagerService.IsGroupMuted("Music");
			sfxToggle.isOn = !_audioManagerService.IsGroupMuted("FX");
			
			RalteroLog.BeginUserFlow(SettingsCrashAnalyticsFlow.Settings);
		}

		public override void SetParams(object paramsObject)
		{
			base.SetParams(paramsObject);
			_openPopupTrigger = paramsObject as string;
			_bus.Fire(new SettingsScreenOpenSignal{ScreenID = "settings",Trigger = _openPopupTrigger});
		}

        protected override void Start()
		{
			base.Start();
			bool isFromCalifornia;
			if (_user.Profile.ContainsKey("isFromCalifornia"))
			{
				isFromCalifornia = (bool) _user.Profile["isFromCalifornia"];
			}
			else
			{
				isFromCalifornia = false;
			}

			//Button enabled only in EEA
			_privacySettingsButton.gameObject.SetActive(_legalService.IsEU());
		}

		#region Help & Legal
		public void HelpPageClicked()
		{
			_bus.Fire(new SettingsButtonClickedSignal {ButtonID = "help_button", Trigger = SettingsPanelTrigger});
		}
		public void LegalPageClicked()
		{
			_bus.Fire(new SettingsButtonClickedSignal {ButtonID = "legal_button", Trigger = SettingsPanelTrigger});
		}
		#endregion

		#region Wufoo		
		public void OnFeedBackClicked()
		{
			RalteroLog.LeaveBreadcrumbTrail();
			_bus.Fire(new SettingsScreenOpenSignal {ScreenID = "Support",Trigger = SettingsPanelTrigger});
			_wufooHelper.OpenFeedbackUrl();
		}
		#endregion

		#region NonWufoo

		public void OpenRALTEROPrivacyPolicyLink()
		{
			_bus.Fire(new SettingsButtonClickedSignal {ButtonID = "privacy_button", Trigger = SettingsPanelTrigger});
			RalteroLog.LeaveBreadcrumbTrail();
			Application.OpenURL(ralteroPrivacyPolicyLink);
		}
		
		public void OpenRALTEROTermsAndServicesLink()
		{
			_bus.Fire(new SettingsButtonClickedSignal {ButtonID = "terms_and_conditions_button", Trigger = SettingsPanelTrigger});
			RalteroLog.LeaveBreadcrumbTrail();
			Application.OpenURL(ralteroTermsAndServicesLink);
		}
		
		public void OpenRALTEROPlayerNewsLink()
		{
			RalteroLog.LeaveBreadcrumbTrail();
			
			// Use open/close time difference to decide whether the fb app was open or not.
			var timeSinceLoad = Time.realtimeSinceStartup;
			_bus.Fire(new SettingsScreenOpenSignal {ScreenID = "Community",Trigger = SettingsPanelTrigger});
			Application.OpenURL(ralteroPlayerNewsLinkForFB);
			if (Time.realtimeSinceStartup - timeSinceLoad <= 1)
			{
				Application.OpenURL(ralteroPlayerNewsLink);
			}
		}
		
		#endregion

		public void OnSFXToggled(bool value)
		{
			_audioManagerService.MuteGroup(!value, "FX");
			_bus.Fire(new SettingsButtonClickedSignal {ButtonID = value ? "sound_fx_on" : "sound_fx_off", Trigger = SettingsPanelTrigger});
		}
		
		public void OnMusicToggled(bool value)
		{
			_audioManagerService.MuteGroup(!value, "Music");
			_bus.Fire(new SettingsButtonClickedSignal {ButtonID = value ? "music_on" : "music_off", Trigger = SettingsPanelTrigger});
		}

		#region GDPR
		
		public void OpenPrivacyControls()
		{
			_bus.Fire(new SettingsButtonClickedSignal {ButtonID = "privacy_controls_button", Trigger = SettingsPanelTrigger});
			RalteroLog.LeaveBreadcrumbTrail();
			_bus.Fire(new SettingsScreenOpenSignal {ScreenID = "Privacy_controls",Trigger = SettingsPanelTrigger});
			_wufooHelper.OpenPrivacyControlsUrl();
		}
		
		#endregion

		#region Rate

		public void OnRateUs()
		{
			_bus.Fire(new SettingsButtonClickedSignal {ButtonID = "rate_app_button"});
			RalteroLog.LeaveBreadcrumbTrail();

			_popupService.ShowYesNoDialog("Love RALTERO WelveTro?","Help support RALTERO WelveTro by rating us five stars!", "Rate", "Later", () =>
			{
				_bus.Fire(new SettingsButtonClickedSignal {ButtonID = "rate_app_rate_button", Trigger = SettingsPanelTrigger});
				_bus.Fire(new SettingsScreenOpenSignal {ScreenID = "rate_app",Trigger = SettingsPanelTrigger});
#if UNITY_ANDROID && !UNITY_EDITOR			
				Application.OpenURL(androidRateLink);
#elif UNITY_IOS && !UNITY_EDITOR
				Application.OpenURL(iOsRateLink); // New iOS App
#elif UNITY_AMAZON	
			Application.OpenURL(amazonRateLink); 
#endif
			}, () =>
			{
				_bus.Fire(new SettingsButtonClickedSignal {ButtonID = "rate_app_later_button", Trigger = SettingsPanelTrigger});
			});
		}

		#endregion

		#region FBConnect

		public void ConnectWithFacebook()
		{
			RalteroLog.LeaveBreadcrumbTrail();
			if (_userService.UserModel.User.HasFacebook)
			{
				_popupService.ShowMessageDialog("FACEBOOK CONNECT","This account is already linked to facebook");
			}
			else
			{
				_popupService.ShowYesNoDialog("FACEBOOK CONNECT", "Connect to facebook and get 10,000 chips the first time!", "OK", "Cancel",
					() =>
					{
						_userService.UpgradeFinished += HideCleanupAndClose;
						_userService.UpgradeFailed += OnUpgradeFailed;
						_userService.LoginCancelled += Cleanup;
						_userService.LoginFailed += Cleanup;
						_userService.LogoutFinished += HideCleanupAndClose;
				
						_userService.LinkGuestToFacebook();
					});			
			}
		}
		
		private void Cleanup()
		{	
			_userService.UpgradeFinished -= HideCleanupAndClose;
			_userService.UpgradeFailed -= OnUpgradeFailed;
			_userService.LoginCancelled -= Cleanup;
			_userService.LoginFailed -= Cleanup;
			_userService.LogoutFinished -= HideCleanupAndClose;
		}
		
		private void Cleanup(int errorCode, string seamResponse)
		{
			Cleanup();
		}
		
		private void HideCleanupAndClose()
		{	
			_hudController.Hide();
			Cleanup();	
			StartClosePopup();
		}
		
		private void OnUpgradeFailed(int errorCode, string response)
		{
			if (errorCode == 60606)
			{
				_popupService.ShowYesNoDialog("FB upgrade failed",
					"We couldn't recover your FB account data. Please, fill the help form or continue playing as guest.",
					"Help", "Continue",
					() => _wufooHelper.OpenBootstrapHelpUrl(false, response),
					() =>
					{
						PopupScreenView popup = _screenModel.CurrentPopupOnTopTransform.GetComponent<PopupScreenView>();
						if(popup != null)
							popup.StartClosePopup();
					});
			}
		}
		
		#endregion

		#region Logout

		public void Logout()
		{
			RalteroLog.LeaveBreadcrumbTrail();
			_popupService.ShowYesNoDialog("ARE YOU SURE?", "This will restart the game. Are you sure?", "OK", "Cancel",
				() =>
				{
					_screenManager.ShowSpinner();
					_userService.Logout(false, null, null, null);
				});
		}

		#endregion

		protected override void OnDestroy()
		{
			_bus.Fire(new SettingsScreenClosed
			{
				Trigger = SettingsPanelTrigger
			});
			
			base.OnDestroy();
			RalteroLog.EndUserFlow(SettingsCrashAnalyticsFlow.Settings);
		}
	}
}
