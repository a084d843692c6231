/*
 * Signs the player in to the Seam users backend with guest, Facebook or Apple credentials, holds
 * the resulting session in CurrentSession, and writes tokens and flags to the injected native
 * interface so a later launch can log in again with a stored session token. The public login, link
 * and convert methods first collect provider credentials from the Facebook SDK or the Apple login
 * service, then all logins go through InitiateSeamLogin, which authenticates and fetches user
 * feature config in one composite request. CompletePrebootstrap instead replays the stored session
 * and device credentials through the plain users client, with up to three attempts. Link and
 * convert calls post the new credential against the current guest user and fall back to an
 * ordinary login when the server reports the credential in use. Profile updates, user search,
 * email validation and deletion reuse the same users client with the current session token, and
 * every result reaches callers through callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Facebook.Unity;
using Frame.Analytics;
using Newtonsoft.Json;
using Seam.SDK;
using Seam.SDK.composite;
using Seam.SDK.Core;
using Seam.SDK.users;
using Seam.SDK.users.Model;
using Seam.SDK.users.Path;
using Seam.SDK.users.Result;
using UnityEngine;
using Zenject;
using Frame.Device;
using Frame.FeatureConfig;
using Frame.Networking;
using Frame.Utils;
using Frame.Logger;
using IResult = Facebook.Unity.IResult;

namespace Frame.Authentication
{
	/// <summary>
	/// All results arrive through callbacks from SDK responses, and the flows share mutable state:
	/// CurrentSession, the three Apple credential fields, the persisted values on the native
	/// interface, and the master flag on the users client.
	/// </summary>
	public class AuthenticationService : IAuthenticationService
	{
		/// <summary>
		/// Starts as NetworkSession.InvalidSession rather than null, so HasValidSession reports
		/// false until a login succeeds. InitiateSeamLogin replaces it, and Logout or a feature
		/// config failure sets it back to the invalid sentinel. Prebootstrap never sets it.
		/// </summary>
		public INetworkSession CurrentSession { get; private set; } = NetworkSession.InvalidSession;

		/// <summary>
		/// Reads the persisted flag, which is set by a successful InitiateSeamLogin, a successful
		/// prebootstrap, or a prebootstrap that fails with PrebootstrapNoMesmoErrorCode.
		/// </summary>
		public bool IsPrebootstrapCompleted => _nativeInterface.SeamHasBeenBootstrapped;

		/// <summary>
		/// Built once in the constructor and shared by every non-composite request. DeleteUser
		/// flips its OperateAsMaster flag on and leaves it on until the delete response arrives.
		/// </summary>
		private SeamUsers _seamUserClientProxy;

		/// <summary>
		/// Filled by Zenject after the constructor has run, which is why the constructor touches
		/// none of the injected fields.
		/// </summary>
		[Inject]
		private INativeInterface _nativeInterface;

		[Inject]
		private INetworkDevicesService _devicesService;

		[Inject]
		private IFeatureConfigFetchService _featureConfigService;

		[Inject]
		private AppleLoginService _appleLoginService;

        /// <summary>
        /// Carries the prebootstrap begin, retry, success and fail signals fired by
        /// InitiateSeamPrebootstrap.
        /// </summary>
        [Inject]
        private SignalBus _bus;

		/// <summary>
		/// Copied into the Facebook settings' SelectedAppIndex just before FB.Init. It has effect
		/// only when the SDK is not yet initialized.
		/// </summary>
		private const int FbAppIdIndex = 2;
		/// <summary>
		/// Compared with SeamError.code after a link request. A match turns the failure into a
		/// plain login with the same provider.
		/// </summary>
		private const int UserInUseErrorCode = 200015;
		/// <summary>
		/// Plays the role of UserInUseErrorCode for the convert endpoint, whose in-use error is
		/// checked against this separate value.
		/// </summary>
		private const int ConvertToFBUserInUseErrorCode = 200004;
		/// <summary>
		/// A prebootstrap failure carrying this code is handled like success: the bootstrapped flag
		/// is set and OnComplete runs, with no retry and no token stored.
		/// </summary>
		private const int PrebootstrapNoMesmoErrorCode = 200003;
		/// <summary>
		/// The attempt counter starts at 1 and retries while it is below this value. That allows at
		/// most three authenticate requests per CompletePrebootstrap call.
		/// </summary>
		private const int MaxPrebootstrapAttempts = 3;

		/// <summary>
		/// May be null. InitiateFBLogin subscribes the cancel callback to its foreground event only
		/// when it is present.
		/// </summary>
		private IAppPausedProxy _appPausedProxy;
		/// <summary>
		/// Read permissions requested from the Facebook SDK on each interactive login.
		/// </summary>
		private string[] _fbPermissions;

		/// <summary>
		/// These three fields are filled from the Apple login callback and read by
		/// CreateAppleUserModel on its non-session branch. They keep their last values between
		/// calls and are empty strings until the first Apple login in this instance.
		/// </summary>
		private string _appleUserId = "";
		private string _appleIdToken = "";
		private string _appleAuthCode = "";

		// Composite API update
		// Composite API instance
		private SeamCompositeClient _composite;

		/// <summary>
		/// Tells InitiateSeamLogin which credential builder to rerun after a rejected session
		/// token, and whether to log out of Facebook on failure. Any value other than Facebook or
		/// Apple rebuilds guest credentials.
		/// </summary>
		private enum LoginTypes
		{
			Facebook = 0,
			Apple = 1,
			Guest = 2
		}

		/// <summary>
		/// Builds two clients from the same environment. The users client also receives
		/// masterSecret, which the composite client does not. The injected fields are not yet
		/// available here.
		/// </summary>
		public AuthenticationService(string[] fbPermissions, SeamEnvironment environment, SeamOptions options, IAppPausedProxy appPausedProxy)
		{
			_appPausedProxy = appPausedProxy;

			_seamUserClientProxy = SeamUsersClient.Builder().Build(environment.region, environment.stage, environment.endPoint, environment.appId, environment.appSecret, environment.userSecret, environment.masterSecret, options);

			_fbPermissions = fbPermissions;

			// Composite API update
			// Create an instance of Composite API
			_composite = SeamCompositeClient.Builder().Build(environment.region, environment.stage, environment.endPoint, environment.appId, environment.appSecret, environment.userSecret, options);
		}

		/// <summary>
		/// Skips the network when bootstrapping already happened or when either the stored session
		/// token or the user id is missing. A fresh install with nothing stored therefore just runs
		/// callback and leaves SeamHasBeenBootstrapped false. errorCallback runs only after the
		/// last allowed attempt fails.
		/// </summary>
		public void CompletePrebootstrap(Action callback, Action<int, string> errorCallback)
		{
			RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(CompletePrebootstrap));
			// Example: token "t1" with an empty user id goes straight to callback with no request.
			// Token "t1", id "u1" and the flag false start attempt 1.
			if (_nativeInterface.SeamHasBeenBootstrapped || string.IsNullOrEmpty(_nativeInterface.SEAMSessionToken) || string.IsNullOrEmpty(_nativeInterface.SEAMUserId))
			{
				callback?.Invoke();
				return;
			}
			// Attempt number 1 makes the prebootstrap fire the begin signal instead of the retry
			// signal.
			InitiateSeamPrebootstrap(1, callback, errorCallback);
		}

		/// <summary>
		/// Guest credentials are built when this is called. They are the stored session token when
		/// one exists and Facebook was not used; otherwise they are the silent device id plus the
		/// stored seed.
		/// </summary>
		public void LoginAsGuestAsync(IUserModel localUser, Action<INetworkSession> callback, Action<int, string> errorCallback)
		{
			RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(LoginAsGuestAsync));
			// The wrapper lambda only forwards the code and message to errorCallback.
			InitiateSeamLogin(localUser, CreateGuestUserModel(), callback, (int errorCode, string message) =>
				{
					errorCallback?.Invoke(errorCode, message);
				}, LoginTypes.Guest);
		}

		/// <summary>
		/// After the Facebook SDK reports success, CreateFacebookUserModel reads
		/// AccessToken.CurrentAccessToken itself, so the token passed to the lambda is not used
		/// directly. Facebook error strings reach errorCallback with code -1, and a user cancel
		/// goes to cancelCallback.
		/// </summary>
		public void LoginWithFB(IUserModel localUser, Action<INetworkSession> callback, Action<int, string> errorCallback, Action cancelCallback)
		{
			RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(LoginWithFB));
			// Initiate Facebook login procedure
			InitiateFBLogin((AccessToken accessToken) =>
			{
				// Success callback, let's call Seam login
				InitiateSeamLogin(localUser, CreateFacebookUserModel(), callback, errorCallback, LoginTypes.Facebook);
			}, cancelCallback, (string response) =>
			{
				// initiateFBLogin returns a string so we need to convert it into an int
				errorCallback?.Invoke(-1, response);
			});
		}
		
		/// <summary>
		/// Takes one of two paths. With no stored session token, or with no Apple sign-in persisted
		/// yet, it first runs the Apple login, keeps the returned credentials in fields,
		/// authenticates, persists the Apple data and pushes any name or email to the profile.
		/// Otherwise it authenticates straight from the stored session token and never opens the
		/// Apple flow.
		/// </summary>
		public void LoginWithApple(IUserModel localUser, Action<INetworkSession> callback, Action<int, string> errorCallback, Action cancelCallback)
		{
			RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(LoginWithApple));
			// Example: a stored token with SEAMHasAppleSignIn false still takes the interactive
			// branch, because both conditions must hold for the direct session path.
			if (string.IsNullOrWhiteSpace(_nativeInterface.SEAMSessionToken) || !_nativeInterface.SEAMHasAppleSignIn)
			{
				// The Apple user flow spans only the native Apple login. The Seam login that
				// follows runs its own flow.
				RalteroLog.BeginUserFlow(AuthenticationCrashAnalyticsFlow.AppleLogin);
				_appleLoginService.Login((userId, idToken, authCode, displayName, email) =>
				{
					RalteroLog.LeaveBreadcrumbTrail(AuthenticationCrashAnalyticsMessageName.AppleLoginSuccess,
												exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs",
												methodname: "LoginWithApple");
					// Must be assigned before CreateAppleUserModel runs on the next call, because
					// that method reads these fields when it builds the apple credential.
					_appleUserId = userId;
					_appleIdToken = idToken;
					_appleAuthCode = authCode;
					RalteroLog.EndUserFlow(AuthenticationCrashAnalyticsFlow.AppleLogin);
					// When the Apple sign-in flag is false, CreateAppleUserModel skips any stored
					// token and sends apple, silent and optional seed credentials.
					InitiateSeamLogin(localUser, CreateAppleUserModel(), (session) =>
					{
						// Reassigns the captured lambda parameter. A blank name from Apple falls
						// back to the name already held in the local user model.
						displayName = string.IsNullOrWhiteSpace(displayName) ? localUser.User.AppleDisplayName : displayName;

						// Once SEAMHasAppleSignIn is true and a token is stored, later Apple
						// logins take the direct session path and CreateAppleUserModel builds a
						// session credential.
						_nativeInterface.SEAMHasAppleSignIn = true;
						_nativeInterface.SEAMAppleUserId = _appleUserId;
						_nativeInterface.SEAMAppleIdToken = _appleIdToken;
						_nativeInterface.SEAMAppleAuthCode = _appleAuthCode;
						_nativeInterface.SEAMAppleDisplayName = displayName;
						_nativeInterface.SEAMAppleEmail = email;

						// Only non-blank values are added. Example: a blank name with no fallback
						// and the email "a@b" gives a dictionary holding just AppleSignInMail.
						var userProfileUpdate = new Dictionary<string, object>();
						if (!string.IsNullOrWhiteSpace(displayName))
						{
							userProfileUpdate.Add(User.Attributes.AppleDisplayName, displayName);
						}

						if (!string.IsNullOrWhiteSpace(email))
						{
							userProfileUpdate.Add(User.Attributes.AppleSignInMail, email);
						}

						if (!string.IsNullOrWhiteSpace(displayName) || !string.IsNullOrWhiteSpace(email))
						{
							// Runs with null callbacks and is not waited on, so callback below
							// fires before the profile update finishes.
							UpdateProfile(localUser, userProfileUpdate, null, null);	
						}
						
						callback?.Invoke(session);
					}, errorCallback, LoginTypes.Apple);
				}, () =>
				{
				}, cancelCallback);
				return;
			}
			// If the server rejects the stored token, InitiateSeamLogin clears it and rebuilds
			// credentials with CreateAppleUserModel. That call then takes the apple branch with
			// whatever the Apple fields currently hold.
			InitiateSeamLogin(localUser, CreateAppleUserModel(), (session) =>
			{
				callback?.Invoke(session);
			}, errorCallback, LoginTypes.Apple);
		}

		/// <summary>
		/// Same Facebook SDK step as LoginWithFB. The resulting token is then linked to the current
		/// guest account rather than used to log in.
		/// </summary>
		public void LinkGuestToFB(IUserModel localUser, Action sucessCallback, Action<int, string> failCallback, Action cancelCallback)
		{
			RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(LinkGuestToFB));
			// Initiate Facebook login procedure
			InitiateFBLogin((AccessToken accessToken) =>
			{
				// A null token is reported as code -1 before any request is built.
				if (accessToken == null)
				{
					failCallback?.Invoke(-1, "Could not login with Facebook");
					return;
				}

				// Success callback, let's call Seam login
				InitiateLinkGuestToFB(localUser, accessToken, sucessCallback, failCallback);
			}, cancelCallback, (string response) =>
			{
				// initiateFBLogin returns a string so we need to convert it into an int
				failCallback?.Invoke(-1, response);
			});
		}

		/// <summary>
		/// Runs the Apple login, then links its credential to the current guest user. Failures
		/// reach failCallback as a message string with no code. On success it persists the Apple
		/// data and updates the profile the same way LoginWithApple does, but reads the callback
		/// values directly.
		/// </summary>
		public void LinkGuestToApple(IUserModel localUser, Action successCallback, Action<string> failCallback, Action cancelCallback)
		{
			_appleLoginService.Login((userId, idToken, authCode, displayName, email) =>
			{
				// Stored in the fields as well, so the in-use fallback in
				// ProcessAppleUpgradeResult can rebuild the same credential through
				// CreateAppleUserModel.
				_appleUserId = userId;
				_appleIdToken = idToken;
				_appleAuthCode = authCode;
				InitiateLinkGuestToApple(localUser, userId, idToken, authCode, () =>
				{
					// A blank Apple name falls back to the name already on the local user.
					displayName = string.IsNullOrWhiteSpace(displayName) ? localUser.User.AppleDisplayName : displayName;
					
					_nativeInterface.SEAMHasAppleSignIn = true;
					_nativeInterface.SEAMAppleUserId = userId;
					_nativeInterface.SEAMAppleIdToken = idToken;
					_nativeInterface.SEAMAppleAuthCode = authCode;
					_nativeInterface.SEAMAppleDisplayName = displayName;
					_nativeInterface.SEAMAppleEmail = email;

					var userProfileUpdate = new Dictionary<string, object>();
					if (!string.IsNullOrWhiteSpace(displayName))
					{
						userProfileUpdate.Add(User.Attributes.AppleDisplayName, displayName);
					}

					if (!string.IsNullOrWhiteSpace(email))
					{
						userProfileUpdate.Add(User.Attributes.AppleSignInMail, email);
					}

					if (!string.IsNullOrWhiteSpace(displayName) || !string.IsNullOrWhiteSpace(email))
					{
						// Runs without callbacks and is not waited on. successCallback fires right
						// after it is sent.
						UpdateProfile(localUser, userProfileUpdate, null, null);
					}
					
					successCallback?.Invoke();
				}, failCallback);
			}, () =>
			{
			}, cancelCallback);
		}

		/// <summary>
		/// Posts one facebook credential against the local user's id, authorised by the current
		/// session token. The guest must therefore already be logged in, so that CurrentSession
		/// holds its token.
		/// </summary>
		private void InitiateLinkGuestToFB(IUserModel localUser, AccessToken accessToken, Action successCallback, Action<int, string> failCallback)
		{
			RalteroLog.BeginUserFlow(AuthenticationCrashAnalyticsFlow.SeamUpgradeToFb);
			var link = new LinkModel
			{
				credentials = new List<CredentialModel> { new CredentialModel
				{
					type = "facebook",
					facebookId = accessToken.UserId,
					accessToken = accessToken.TokenString
				}
			}};
			var pathObject = new PostUsersLinkPathObject { uid = localUser.User.Id };
			// credentials[0] is handed on so that, if the server answers with a different account,
			// the follow-up login reuses this same facebook credential.
			_seamUserClientProxy.postUsersLink(link, pathObject, CurrentSession.SessionToken, (result) =>
			{
				ProcessFBUpgradeResult(link.credentials[0], localUser, successCallback, failCallback, result, result.ProfileModel, UserInUseErrorCode);
			});
		}

		/// <summary>
		/// Same shape as the Facebook link, but the failure path reports only a message string.
		/// </summary>
		private void InitiateLinkGuestToApple(IUserModel localUser, string userId, string idToken, string authCode, Action successCallback, Action<string> failCallback)
		{
			RalteroLog.BeginUserFlow(AuthenticationCrashAnalyticsFlow.SeamUpgradeToApple);
			// The Apple id token is sent Base64-encoded from its UTF-8 bytes, the same encoding
			// CreateAppleUserModel uses. Example: "abc" becomes "YWJj".
			var base64IdToken = Convert.ToBase64String(Encoding.UTF8.GetBytes(idToken));

			var link = new LinkModel
			{
				credentials = new List<CredentialModel>
				{
					new CredentialModel
					{
						appleId = userId,
						accessToken = base64IdToken,
						authCode = authCode,
						type = "apple"
					}
				}
			};
			var pathObject = new PostUsersLinkPathObject { uid = localUser.User.Id };
			_seamUserClientProxy.postUsersLink(link, pathObject, CurrentSession.SessionToken, (result) =>
			{
				ProcessAppleUpgradeResult(localUser, successCallback, failCallback, result, result.ProfileModel, UserInUseErrorCode, link);
			});
		}

		/// <summary>
		/// Like LinkGuestToFB, but posts to the convert endpoint. Its in-use error is matched
		/// against ConvertToFBUserInUseErrorCode.
		/// </summary>
		public void ConvertGuestToFB(IUserModel localUser, Action sucessCallback, Action<int, string> failCallback, Action cancelCallback)
		{
			// Initiate Facebook login procedure
			InitiateFBLogin((AccessToken accessToken) =>
			{
				if (accessToken == null)
				{
					failCallback?.Invoke(-1, "Could not login with Facebook");
					return;
				}

				// Success callback, let's call Seam login
				InitiateConvertGuestToFB(localUser, accessToken, sucessCallback, failCallback);
			}, cancelCallback, (string response) =>
			{
				// initiateFBLogin returns a string so we need to convert it into an int
				failCallback?.Invoke(-1, response);
			});
		}

		/// <summary>
		/// A ConvertModel carries a single credential, unlike LinkModel, which holds a list.
		/// </summary>
		private void InitiateConvertGuestToFB(IUserModel localUser, AccessToken accessToken, Action successCallback, Action<int, string> failCallback)
		{
			RalteroLog.BeginUserFlow(AuthenticationCrashAnalyticsFlow.SeamUpgradeToFb);
			var convert = new ConvertModel(){
				credential = new CredentialModel{
					type = "facebook",
					facebookId = accessToken.UserId,
					accessToken = accessToken.TokenString
				}
			};
			var pathObject = new PostUsersConvertPathObject { uid = localUser.User.Id };
			_seamUserClientProxy.postUsersConvert(convert, pathObject, CurrentSession.SessionToken, (result) =>
			{
				// The credential is passed so the mismatch path in ProcessFBUpgradeResult can log
				// in with it directly.
				ProcessFBUpgradeResult(convert.credential, localUser, successCallback, failCallback, result, result.ProfileModel, ConvertToFBUserInUseErrorCode);
			});
		}

		/// <summary>
		/// On success, a profile id different from the local user's means the server returned
		/// another account. The local session is then dropped and a login is made with the same
		/// facebook credential. Matching ids just refresh the local user. On failure, the in-use
		/// code falls back to a normal Facebook login and keeps the old session if that fails. Any
		/// other error logs out of Facebook and reports the code with the raw response JSON.
		/// </summary>
		private void ProcessFBUpgradeResult(CredentialModel fbCredential, IUserModel localUser, Action successCallback, Action<int, string> failCallback, SeamBaseResult result, ProfileModel profileModel, int userAlreadyInUseErrorCode)
		{
			result.ProcessResult(() =>
			{
				// Example: the local id "g1" with a returned _id "f9" takes this branch. A
				// returned "g1" skips to the plain update below.
				if (localUser.User.Id != profileModel._id)
				{
					// Passing false keeps the server session alive and only logs out of Facebook
					// and resets CurrentSession locally.
					Logout(false, () =>
					{
						// The stored id and token are emptied before the new login and refilled
						// only in its success callback. If that login fails, they stay empty.
						_nativeInterface.SEAMUserId = string.Empty;
						_nativeInterface.SEAMSessionToken = string.Empty;
						// Only a facebook credential is sent, with no session type. A failure here
						// therefore does not trigger the session-token retry in InitiateSeamLogin.
						var loginModel = new Seam.SDK.users.Model.UserModel();
						loginModel.credentials = new List<CredentialModel>();
						loginModel.credentials.Add(fbCredential);
						InitiateSeamLogin(localUser, loginModel, (session) =>
						{
							// Store pertinent data
							_nativeInterface.SEAMUserId = session.CurrentUser.Id;
							_nativeInterface.SEAMSessionToken = session.SessionToken;
							_nativeInterface.GuestModeEnabled = false;
							_nativeInterface.SEAMHasFacebook = true;
							// Runs after InitiateSeamLogin has already set the user data, so the
							// id and profile from the upgrade response overwrite those from the
							// login.
							UpdateUserData(localUser.User, profileModel._id, profileModel.profile);
							RalteroLog.LeaveBreadcrumbTrail("Facebook Upgrade Success", methodname: nameof(ProcessFBUpgradeResult));
							RalteroLog.EndUserFlow(AuthenticationCrashAnalyticsFlow.SeamUpgradeToFb);
							successCallback?.Invoke();
						}, failCallback, LoginTypes.Facebook);
					});
					return;
				}

				UpdateUserData(localUser.User, profileModel._id, profileModel.profile);
				RalteroLog.LeaveBreadcrumbTrail("Facebook Upgrade Success", methodname: nameof(ProcessFBUpgradeResult));
				RalteroLog.EndUserFlow(AuthenticationCrashAnalyticsFlow.SeamUpgradeToFb);
				successCallback?.Invoke();
			},
			() =>
			{
				// userAlreadyInUseErrorCode differs by caller: UserInUseErrorCode for link and
				// ConvertToFBUserInUseErrorCode for convert.
				if (result.SeamError.code == userAlreadyInUseErrorCode)
				{
					// SEAM_ERROR: Credential already being used
					// Player wants to login since the account he is 
					// trying to link with already has a user
					RalteroLog.LogWarning(result.SeamError.message);
					// Kept so the guest session can be restored if the fallback login fails. That
					// includes the case where InitiateSeamLogin set a new session and then reset
					// it to invalid after a feature config failure.
					var oldSession = CurrentSession;
					// For a guest without SEAMHasFacebook, this builds facebook and silent
					// credentials from the SDK's current access token. The success lambda ignores
					// the session it receives, because InitiateSeamLogin has already stored it in
					// CurrentSession.
					InitiateSeamLogin(localUser, CreateFacebookUserModel(), (session) =>
					{
						RalteroLog.LeaveBreadcrumbTrail("Facebook Login Success", exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(ProcessFBUpgradeResult));
						RalteroLog.EndUserFlow(AuthenticationCrashAnalyticsFlow.SeamUpgradeToFb);
						successCallback?.Invoke();
					}, (errorCode, seamResponse) =>
					{
						CurrentSession = oldSession;
						RalteroLog.LogHandledException(new SeamLoginFailureException(seamResponse));
						RalteroLog.FailUserFlow(AuthenticationCrashAnalyticsFlow.SeamUpgradeToFb);
						// SEAM_ERROR: Login failed.
						// User wants to login since the account he is 
						// trying to link with already has a user
						failCallback?.Invoke(errorCode, seamResponse);
					}, LoginTypes.Facebook);
				}
				else
				{
					RalteroLog.LogHandledException(new SeamUserUpgradeException(result.SeamError.message));
					RalteroLog.FailUserFlow(AuthenticationCrashAnalyticsFlow.SeamUpgradeToFb);
					var userId = AccessToken.CurrentAccessToken.UserId;
					// Logging out here means the next InitiateFBLogin does not take the
					// already-logged-in shortcut and instead prompts again.
					FB.LogOut();
					// The message passed on is the raw response JSON, not the error's message
					// text.
					failCallback?.Invoke(result.SeamError.code, result.SeamResponse.Json);
				}
			}, true);
		}

		/// <summary>
		/// Unlike the Facebook path, success does not compare profile ids. It writes the link
		/// response's id and profile to the local user. On the in-use code it falls back to an
		/// Apple login, restoring the old session if that login fails. Other errors report only the
		/// message text.
		/// </summary>
		private void ProcessAppleUpgradeResult(IUserModel localUser, Action successCallback, Action<string> failCallback, SeamBaseResult result, ProfileModel profileModel, int userAlreadyInUseErrorCode, LinkModel link)
		{
			result.ProcessResult(() =>
			{
				UpdateUserData(localUser.User, profileModel._id, profileModel.profile);
				RalteroLog.LeaveBreadcrumbTrail(AuthenticationCrashAnalyticsMessageName.AppleLoginSuccess, exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(ProcessAppleUpgradeResult));
				RalteroLog.EndUserFlow(AuthenticationCrashAnalyticsFlow.SeamUpgradeToApple);
				successCallback?.Invoke();
			}, () =>
			{
				if (result.SeamError.code == userAlreadyInUseErrorCode)
				{
					// SEAM_ERROR: Credential already being used
					// Player wants to login since the account he is 
					// trying to link with already has a user
					RalteroLog.LogWarning(result.SeamError.message);
					var oldSession = CurrentSession;
					
					// Unless an earlier Apple sign-in was persisted with a token, this builds
					// apple, silent and optional seed credentials from the fields LinkGuestToApple
					// just set.
					InitiateSeamLogin(localUser, CreateAppleUserModel(), (session) =>
					{
						successCallback?.Invoke();
					}, (errorCode, seamResponse) =>
					{
						CurrentSession = oldSession;
						RalteroLog.LogHandledException(new SeamLoginFailureException(seamResponse));
						failCallback?.Invoke(seamResponse);
					}, LoginTypes.Apple);
				}
				else
				{
					RalteroLog.LogHandledException(new SeamUserUpgradeException(result.SeamError.message));
					failCallback?.Invoke(result.SeamError.message);
				}
			}, true);
		}

		/// <summary>
		/// Sends one composite "authenticateUser" request carrying the credentials, an empty
		/// profile, the feature keys and the device id. It reads the "authenticateCommand" result
		/// and, on success, the "getFeaturesCommand" config. The session is stored before the
		/// config is applied, but callback waits for the config. A rejected session credential
		/// triggers a single retry with fresh credentials of the same login type.
		/// </summary>
		private void InitiateSeamLogin(IUserModel localUser, Seam.SDK.users.Model.UserModel userModel, Action<INetworkSession> callback, Action<int, string> errorCallback, LoginTypes loginType)
		{
			RalteroLog.BeginUserFlow(AuthenticationCrashAnalyticsFlow.SeamLogin);
			// Captured by the config success lambda, which hands the session built here to
			// callback.
			var newSession = NetworkSession.InvalidSession;

			// Composite API update
			// Process results over to this logic
			CompositeHelper.With(_composite, "authenticateUser", (helper) => {
				// Get the list of user features
				List<string> fields = new List<string>();
				// Each key is wrapped in single quotes and the list is joined into a bracketed
				// string. Example: keys a and b become "['a','b']".
				fields.AddRange(_featureConfigService.UserFeatureKeys);
				for (int i = 0; i < fields.Count; i++)
					fields[i] = "'" + fields[i] + "'";

				helper.Parameter("credentials", userModel.credentials)
					  .Parameter("profile", new Dictionary<string, object>())
					  .Parameter("keys", "[" + string.Join(",", fields) + "]")
					  .Parameter("deviceId", _devicesService.DeviceId)
					  .Execute((r) => {
						// Extract authentication result from the response
						SeamBaseResult authResult = null;
						// A missing command in the composite response throws here and is reported
						// as code -1 without touching CurrentSession.
						try
						{
							authResult = helper.ExtractResultAs<PostUsersAuthenticateResult>("authenticateCommand");
						}
						catch (Exception) // If the command did not exist
						{
							errorCallback?.Invoke(-1, "Error extracting authenticateCommand result");
							return;
						}

						// If the result has no seam response nor error, then something unexpected happened. 
						if (authResult.SeamResponse == null)
						{
							errorCallback?.Invoke(-1, "No valid seam response received");
							return;
						}

						// Otherwise, it means the command returned some seam result
						authResult.ProcessResult(() =>
						{
							// Logged in correctly
							if (((PostUsersAuthenticateResult)authResult).AuthenticatedModel == null)
							{
								RalteroLog.LogError("Login successful, but session model was null. Check response - " + authResult.SeamResponse.Json);
								RalteroLog.LogHandledException(new SeamLoginSuccessWithErrorException(authResult.SeamResponse.Json));
								RalteroLog.FailUserFlow(AuthenticationCrashAnalyticsFlow.SeamLogin);
								errorCallback?.Invoke(-1, authResult.SeamResponse.Json);
								return;
							}

							RalteroLog.LogDebug("NetworkUserService::InitiateSeamLogin - User successfully logged in.");

							newSession = BuildNetworkSession(((PostUsersAuthenticateResult)authResult).AuthenticatedModel._id, ((PostUsersAuthenticateResult)authResult).AuthenticatedModel.sessionToken);
							// CurrentSession is set here, before the feature config is applied.
							// The config failure lambda below resets it to invalid.
							CurrentSession = newSession;

							UpdateUserData(localUser.User, ((PostUsersAuthenticateResult)authResult).AuthenticatedModel._id, ((PostUsersAuthenticateResult)authResult).AuthenticatedModel.profile);
							// The persisted bootstrapped flag stays true even if the feature
							// config step then fails.
							_nativeInterface.SeamHasBeenBootstrapped = true;

							RalteroLog.LeaveBreadcrumbTrail("Seam Login Success", exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(InitiateSeamLogin));

							// Composite API update
							// Update feature config with the retrieved server config
							var configResult = helper.ExtractResultAs<Seam.SDK.featureconfig.Result.GetConfigurationResult>("getFeaturesCommand");
							// callback fires only once the user config values have been applied. A
							// failure there invalidates the session and, for Facebook logins, also
							// logs out of the Facebook SDK.
							_featureConfigService.SetUserConfigValues(configResult, 
							() => {
									RalteroLog.EndUserFlow(AuthenticationCrashAnalyticsFlow.SeamLogin);
									callback?.Invoke(newSession);
								},
							(seamResponse) => {
								RalteroLog.FailUserFlow(AuthenticationCrashAnalyticsFlow.SeamLogin);
								CurrentSession = NetworkSession.InvalidSession;
								if (loginType == LoginTypes.Facebook)
								{
									FB.LogOut();
								}

								errorCallback?.Invoke(-1, seamResponse);
							});
						},
						// Failed to login
						() => {
							// If we tried to login with a session token and it failed, then retry as a new login with non-session data.
							// This is mostly for cases where you expect to have a session, but the session token is for some reason not valid.
							if (userModel.credentials.Any(e => e.type == "session"))
							{
								// Clearing the stored token makes each Create*UserModel skip its
								// session branch. The rebuilt credentials then carry no session
								// entry, so this retry cannot repeat.
								_nativeInterface.SEAMSessionToken = "";
								RalteroLog.LogWarning("Login with session token failed. Check response - {0}.\nReattempting with full credentials.", authResult.SeamResponse.Json);

								switch (loginType)
								{
									case LoginTypes.Facebook:
										userModel = CreateFacebookUserModel();
										break;
									case LoginTypes.Apple:
										userModel = CreateAppleUserModel();
										break;
									default:
										userModel = CreateGuestUserModel();
										break;
								}
								InitiateSeamLogin(localUser, userModel, callback, errorCallback, loginType);
								return;
							}

							RalteroLog.LogError("Login failed. Check response - {0}", authResult.SeamResponse.Json);
							RalteroLog.LogHandledException(new SeamLoginFailureException(authResult.SeamResponse.Json));
							RalteroLog.FailUserFlow(AuthenticationCrashAnalyticsFlow.SeamLogin);

							// A failed Facebook-based login also ends the Facebook SDK session, so
							// the next InitiateFBLogin prompts again.
							if (loginType == LoginTypes.Facebook)
							{
								Facebook.Unity.FB.LogOut();
							}
							errorCallback?.Invoke(authResult.SeamError.code, authResult.SeamResponse.Json);
						}, false);
					  });
			});

		}

		/// <summary>
		/// Authenticates through the plain users client, not the composite one, using the stored
		/// session plus silent credentials. It calls itself with attempt+1 on failure. Success
		/// stores the new token and id, derives the Facebook and guest flags from the returned
		/// profile and links the device. CurrentSession is never set here, so a later login is
		/// still needed.
		/// </summary>
		private void InitiateSeamPrebootstrap(int prebootstrapAttempt, Action OnComplete, Action<int, string> errorCallback)
		{
			RalteroLog.BeginUserFlow(AuthenticationCrashAnalyticsFlow.SeamPrebootstrap);
			
            // Read before the request, so every signal for this attempt carries the id stored at
            // the start, even after a success overwrites SEAMUserId.
            var prebootstrapUserId = _nativeInterface.SEAMUserId;
            // Attempt 1 fires the begin signal. Each recursive call fires the retry signal
            // instead.
            if (prebootstrapAttempt == 1)
            {
	            _bus.Fire(new PrebootStrapBeginSignal
	            {
		            userId = prebootstrapUserId
	            });
            }
            else
            {
	            _bus.Fire(new PrebootStrapRetrySignal
	            {
		            userId = prebootstrapUserId
	            });
            }

			_seamUserClientProxy.postUsersAuthenticate(CreatePreboostrapModel(), (loginResult) =>
			{
				loginResult.ProcessResult(() =>
				{
					if (loginResult.AuthenticatedModel == null)
					{
						RalteroLog.LogError("Prebootstrap successful, but session model was null. Check response - " + loginResult.SeamResponse.Json);
						RalteroLog.LogHandledException(new SeamLoginSuccessWithErrorException(loginResult.SeamResponse.Json));
						// Example: attempts 1 and 2 each fail and retry. Attempt 3 fails, 3 < 3 is
						// false, and the fail signal and errorCallback fire, for three requests in
						// all.
						if (prebootstrapAttempt < MaxPrebootstrapAttempts)
						{
							// Failed, attempt again.
							RalteroLog.LogDebug(string.Format("Retrying prebootstrap. Retry {0} ", prebootstrapAttempt + 1));
							InitiateSeamPrebootstrap(prebootstrapAttempt + 1, OnComplete, errorCallback);
						}
						else
						{
							_bus.Fire(new PrebootStrapFailSignal
							{
								userId = prebootstrapUserId,
								errorCode = loginResult.SeamError.code.ToString(),
								errorMessage = loginResult.SeamResponse.Json
							});
							RalteroLog.FailUserFlow(AuthenticationCrashAnalyticsFlow.SeamPrebootstrap);
							// This branch reports -1, while the error branch below reports the
							// server's code.
							errorCallback?.Invoke(-1, loginResult.SeamResponse.Json);
						}
						return;
					}

					RalteroLog.LogDebug("NetworkUserService::InitiateSeamPrebootstrap - Prebootstrap completed.");

					_nativeInterface.SEAMSessionToken = loginResult.AuthenticatedModel.sessionToken;
					_nativeInterface.SEAMUserId = loginResult.AuthenticatedModel._id;

					// A throwaway User is filled from the returned profile only so its HasFacebook
					// can set the persisted flags.
					var user = new User();
					UpdateUserData(user, loginResult.AuthenticatedModel._id, loginResult.AuthenticatedModel.profile);

					_nativeInterface.SEAMHasFacebook = user.HasFacebook;
					_nativeInterface.SeamHasBeenBootstrapped = true;
					// Guest mode is the inverse of the Facebook flag. Example: a profile with
					// HasFacebook true gives GuestModeEnabled false.
					_nativeInterface.GuestModeEnabled = !user.HasFacebook;

					_bus.Fire(new PrebootStrapSuccessSignal
					{
						userId = prebootstrapUserId
					});
					RalteroLog.LeaveBreadcrumbTrail("Seam Prebootstrap Success", exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(InitiateSeamPrebootstrap));

					// Uses the fresh token. OnComplete runs right away without waiting, and only
					// the user flow end waits for the link.
					_devicesService.LinkDevice(loginResult.AuthenticatedModel.sessionToken,
					() =>
					{
						RalteroLog.EndUserFlow(AuthenticationCrashAnalyticsFlow.SeamPrebootstrap);
					});

					OnComplete?.Invoke();
				}, () =>
				{
					// This branch leaves the stored token and id as they were and only marks the
					// app as bootstrapped.
					if (loginResult.SeamError.code == PrebootstrapNoMesmoErrorCode)
					{
						_nativeInterface.SeamHasBeenBootstrapped = true;

						_bus.Fire(new PrebootStrapSuccessSignal
						{
							userId = prebootstrapUserId
						});
						RalteroLog.LeaveBreadcrumbTrail("Seam Prebootstrap Success", exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(InitiateSeamPrebootstrap));

						RalteroLog.EndUserFlow(AuthenticationCrashAnalyticsFlow.SeamPrebootstrap);
						OnComplete?.Invoke();
						return;
					}

					RalteroLog.LogError("Prebootstrap failed. Check response - {0}", loginResult.SeamResponse.Json);
					RalteroLog.LogHandledException(new SeamLoginFailureException(loginResult.SeamResponse.Json));

					// Server errors retry on the same rule as the null-model case above.
					if (prebootstrapAttempt < MaxPrebootstrapAttempts)
					{
						RalteroLog.LogDebug(string.Format("Retrying prebootstrap. Retry {0} ", prebootstrapAttempt + 1));
						InitiateSeamPrebootstrap(prebootstrapAttempt + 1, OnComplete, errorCallback);
					}
					else
					{
						RalteroLog.LogError("Prebootstrap failed. Check response - {0}", loginResult.SeamResponse.Json);
						RalteroLog.LogHandledException(new SeamLoginFailureException(loginResult.SeamResponse.Json));
						_bus.Fire(new PrebootStrapFailSignal
						{
							userId = prebootstrapUserId,
							errorCode = loginResult.SeamError.code.ToString(),
							errorMessage = loginResult.SeamResponse.Json
						});
						RalteroLog.FailUserFlow(AuthenticationCrashAnalyticsFlow.SeamPrebootstrap);
						errorCallback?.Invoke(loginResult.SeamError.code, loginResult.SeamResponse.Json);
					}
				}, false);
			});
		}

		/// <summary>
		/// Overwrites both Id and Profile on the given user. Every login, upgrade, profile and
		/// search path writes its results back through here.
		/// </summary>
		private void UpdateUserData(IUser user, string id, Dictionary<string, object> profile)
		{
			user.Id = id;
			user.Profile = profile;
		}

		/// <summary>
		/// Sends the stored session and user id together with the silent device id. Any Facebook or
		/// Apple credential is left out.
		/// </summary>
		private Seam.SDK.users.Model.UserModel CreatePreboostrapModel()
		{
			RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(CreatePreboostrapModel));

			// Prebootstrap ignoring any facebook data
			var loginModel = new Seam.SDK.users.Model.UserModel();
			loginModel.credentials = new List<CredentialModel>
			{
				new CredentialModel { sessionToken = _nativeInterface.SEAMSessionToken, userId = _nativeInterface.SEAMUserId, type = "session" },
				new CredentialModel { silentId = SeamUtil.GetDeviceId(), type = "silent" }
			};

			return loginModel;
		}

		/// <summary>
		/// Example: token "t1" with SEAMHasFacebook false gives [session t1]. An empty token, or a
		/// Facebook user, gives [silent deviceId], plus a seed credential when GuestModeSeed is not
		/// blank.
		/// </summary>
		private Seam.SDK.users.Model.UserModel CreateGuestUserModel()
		{
			RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(CreateGuestUserModel));
			var loginModel = new Seam.SDK.users.Model.UserModel();
			// Guest login, add session token if available. Otherwise - 
			// add silent ID to get a new silent account.
			var sessionToken = _nativeInterface.SEAMSessionToken;
			// Uses IsNullOrEmpty, so a whitespace-only token still counts as present here, while
			// the Apple builder uses IsNullOrWhiteSpace.
			if (!string.IsNullOrEmpty(sessionToken) && !_nativeInterface.SEAMHasFacebook)
			{
				loginModel.credentials = new List<CredentialModel>
				{
					new CredentialModel
					{
						sessionToken = sessionToken,
						type = "session"
					}
				};
			}
			else
			{
				loginModel.credentials = new List<CredentialModel>
				{
					new CredentialModel
					{
						silentId = SeamUtil.GetDeviceId(),
						type = "silent"
					}
				};
				var seed = _nativeInterface.GuestModeSeed;
				if (!string.IsNullOrWhiteSpace(seed))
				{
					loginModel.credentials.Add(new CredentialModel
					{
						seedId = seed,
						type = "seed"
					});
				}
			}
			return loginModel;
		}

		/// <summary>
		/// Uses the stored session only when Apple sign-in was persisted. Otherwise it sends the
		/// apple credential built from the three Apple fields, the silent device id and an optional
		/// seed.
		/// </summary>
		private Seam.SDK.users.Model.UserModel CreateAppleUserModel()
		{
			RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(CreateAppleUserModel));
			var loginModel = new Seam.SDK.users.Model.UserModel();
			// Guest login, add session token if available and apple has previously signed in. Otherwise - 
			// add silent ID and apple data if available to get or link a new account.
			var sessionToken = _nativeInterface.SEAMSessionToken;
			if (!string.IsNullOrWhiteSpace(sessionToken) && _nativeInterface.SEAMHasAppleSignIn)
			{
				loginModel.credentials = new List<CredentialModel>
				{
					new CredentialModel
					{
						sessionToken = sessionToken,
						type = "session"
					}
				};
			}
			else
			{
				// Encoded the same way as in InitiateLinkGuestToApple. An empty field encodes to
				// an empty string.
				var base64IdToken = Convert.ToBase64String(Encoding.UTF8.GetBytes(_appleIdToken));

				loginModel.credentials = new List<CredentialModel>
				{
					new CredentialModel
					{
						appleId = _appleUserId,
						accessToken = base64IdToken,
						authCode = _appleAuthCode,
						type = "apple"
					},
					new CredentialModel
					{
						silentId = SeamUtil.GetDeviceId(),
						type = "silent"
					}
				};
				
				var seed = _nativeInterface.GuestModeSeed;
				if (!string.IsNullOrWhiteSpace(seed))
				{
					loginModel.credentials.Add(new CredentialModel
					{
						seedId = seed,
						type = "seed"
					});
				}
			}

			return loginModel;
		}

		/// <summary>
		/// All three checks must pass. A session that is valid but has a null CurrentUser still
		/// returns false.
		/// </summary>
		public bool HasValidSession()
		{
			return CurrentSession != null
				   && CurrentSession.IsValid
				   && CurrentSession.CurrentUser != null;
		}

		/// <summary>
		/// Uses the stored session only for users already marked SEAMHasFacebook. Otherwise it
		/// reads the Facebook SDK's current access token, so it depends on a Facebook login having
		/// finished first.
		/// </summary>
		private Seam.SDK.users.Model.UserModel CreateFacebookUserModel()
		{
			RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(CreateFacebookUserModel));
			var loginModel = new Seam.SDK.users.Model.UserModel();
			// User already logged in previously to facebook, use session token if available
			var sessionToken = _nativeInterface.SEAMSessionToken;
			if (!string.IsNullOrEmpty(sessionToken) && _nativeInterface.SEAMHasFacebook)
			{
				loginModel.credentials = new List<CredentialModel>
				{
					new CredentialModel
					{
						sessionToken = sessionToken,
						type = "session"
					}
				};
			}
			else // Ok, let's use FB tokens 
			{
				loginModel.credentials = new List<CredentialModel>
				{
					new CredentialModel
					{
						facebookId = AccessToken.CurrentAccessToken.UserId,
						accessToken = AccessToken.CurrentAccessToken.TokenString,
						type = "facebook"
					},
					new CredentialModel
					{
						silentId = SeamUtil.GetDeviceId(),
						type = "silent"
					}
				};
			}

			return loginModel;
		}

		/// <summary>
		/// Wraps the authenticated id and token into the session object that is stored in
		/// CurrentSession.
		/// </summary>
		private INetworkSession BuildNetworkSession(string id, string sessionToken)
		{
			var networkUser = new NetworkUser(id);
			return new NetworkSession(networkUser, sessionToken);
		}

		/// <summary>
		/// Runs the continuation at once when the SDK is ready. Otherwise it selects the app index
		/// first and runs the continuation from FB.Init's callback.
		/// </summary>
		private void EnsureFBInitialized(Action OnFbInitialize)
		{
			if (FB.IsInitialized)
			{
				OnFbInitialize?.Invoke();
			}
			else
			{
				RalteroLog.LeaveBreadcrumbTrail("Facebook Initialize", exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(EnsureFBInitialized));
				Facebook.Unity.Settings.FacebookSettings.SelectedAppIndex = FbAppIdIndex;
				FB.Init(() =>
				{
					OnFbInitialize?.Invoke();
				});
			}
		}

		/// <summary>
		/// If the SDK is already logged in, it passes the current token on and cancels, rather than
		/// ends, the Facebook user flow. Otherwise it opens the read-permission login and sends the
		/// result to cancel, error or success. On error it also logs out of Facebook.
		/// </summary>
		private void InitiateFBLogin(Action<AccessToken> OnFacebookLoginComplete, Action cancelCallback, Action<string> errorCallback)
		{
			RalteroLog.BeginUserFlow(AuthenticationCrashAnalyticsFlow.FbLogin);
			EnsureFBInitialized(() =>
			{
				// Workaround
				if (FB.IsLoggedIn)
				{
					RalteroLog.LeaveBreadcrumbTrail("Facebook Already Logged In", exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(InitiateFBLogin));
					RalteroLog.CancelUserFlow(AuthenticationCrashAnalyticsFlow.FbLogin);
					OnFacebookLoginComplete?.Invoke(AccessToken.CurrentAccessToken);
				}
				else
				{
					//If we pause before log in finishes, login will never complete and callback won't be called
					if (_appPausedProxy != null)
					{
						// While the login dialog is open, returning to the foreground invokes
						// cancelCallback. The handler is removed as soon as the SDK's result
						// arrives.
						_appPausedProxy.AppMovedToForeground += cancelCallback;
					}

					FB.LogInWithReadPermissions(_fbPermissions, (ILoginResult loginResult) =>
					{
						if (_appPausedProxy != null)
						{
							_appPausedProxy.AppMovedToForeground -= cancelCallback;
						}

						// Cancellation is checked before Error, so a cancelled result with an
						// error string is reported only as a cancel.
						if (loginResult.Cancelled)
						{
							RalteroLog.LeaveBreadcrumbTrail("Facebook Login Cancelled", exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(InitiateFBLogin));
							RalteroLog.CancelUserFlow(AuthenticationCrashAnalyticsFlow.FbLogin);
							cancelCallback?.Invoke();
						}
						else if (!string.IsNullOrEmpty(loginResult.Error))
						{
							RalteroLog.LogHandledException(new FacebookLoginFailedException(loginResult.Error));
							RalteroLog.FailUserFlow(AuthenticationCrashAnalyticsFlow.FbLogin);

							FB.LogOut();
							errorCallback?.Invoke(loginResult.Error);
						}
						else
						{
							RalteroLog.LeaveBreadcrumbTrail("Facebook Login Success", exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(InitiateFBLogin));
							RalteroLog.EndUserFlow(AuthenticationCrashAnalyticsFlow.FbLogin);
							OnFacebookLoginComplete?.Invoke(AccessToken.CurrentAccessToken);
						}
					});
				}
			});
		}

		/// <summary>
		/// With invalidateSeamSession true, it posts a server logout, then logs out of Facebook,
		/// resets CurrentSession and runs callback before checking the result. A failed server
		/// logout is only logged. With false, it does only the local part. Neither path clears the
		/// token stored on the native interface.
		/// </summary>
		public void Logout(bool invalidateSeamSession, Action callback)
		{
			RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(Logout));
			if (invalidateSeamSession)
			{
				// CurrentSession is read when the request is sent. An invalid session still has
				// its token value posted.
				_seamUserClientProxy.postUsersLogout(CurrentSession.SessionToken, (result) =>
				{
					if (FB.IsLoggedIn)
					{
						FB.LogOut();
						RalteroLog.LeaveBreadcrumbTrail("Facebook Logout", exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(Logout));
					}

					CurrentSession = NetworkSession.InvalidSession;
					callback?.Invoke();

					result.ProcessResult(() =>
					{
						// Logged out correctly
					}, () =>
					{
						RalteroLog.LogHandledException(new SeamLogoutException(result.SeamResponse.Json));
						RalteroLog.LogError("Logout has failed. Check response - " + result.SeamResponse.Json);
					}, true);
				});
			}
			else
			{
				if (FB.IsLoggedIn)
				{
					FB.LogOut();
					RalteroLog.LeaveBreadcrumbTrail("Facebook Logout", exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(Logout));
				}

				CurrentSession = NetworkSession.InvalidSession;
				callback?.Invoke();
			}
		}

		/// <summary>
		/// Deletes by id using the master credentials. The OperateAsMaster flag is turned on before
		/// the request and restored in the response callback before the result is processed.
		/// </summary>
		public void DeleteUser(string userId, Action callback, Action errorCallback)
		{
			var pathObject = new DeleteUsersUserPathObject();
			pathObject.id = userId;

			// Toggle master token on to be able to call to this API
			(_seamUserClientProxy as SeamUsersClient).OperateAsMaster = true;

			_seamUserClientProxy.deleteUsersUser(
				pathObject,
				(result) =>
			{

				// Restore master token toggle
				(_seamUserClientProxy as SeamUsersClient).OperateAsMaster = false;

				result.ProcessResult(() =>
				{
					callback?.Invoke();
				}, () =>
				{
					errorCallback?.Invoke();
				}, true);
			});
		}

		/// <summary>
		/// Posts a partial profile through the post update endpoint using the current session
		/// token. On success the local user's id and profile are replaced with the ones returned.
		/// </summary>
		public void UpdateProfile(IUserModel localUser, Dictionary<string, object> userProfile, Action callback, Action errorCallback)
		{
			RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(UpdateProfile));
			var pathObject = new PostUsersUpdatePathObject { uid = localUser.User.Id };
			var postUserProfile = new ProfileModel
			{
				profile = userProfile
			};
			_seamUserClientProxy.postUsersUpdate(postUserProfile, pathObject, CurrentSession.SessionToken, result =>
			{
				result.ProcessResult(() =>
				{
					UpdateUserData(localUser.User, result.ProfileModel._id, result.ProfileModel.profile);
					callback?.Invoke();
				}, () =>
				{
					RalteroLog.LogHandledException(new SeamUpdateYourProfileException(result.SeamResponse.Json));
					errorCallback?.Invoke();
				}, true);
			});
		}

		/// <summary>
		/// Same flow as UpdateProfile, but it uses the put update endpoint and both callbacks are
		/// optional.
		/// </summary>
		public void SetProfile(IUserModel localUser, Dictionary<string, object> userProfile, Action callback = null, Action errorCallback = null)
		{
			RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(SetProfile));
			var pathObject = new PutUsersUpdatePathObject { uid = localUser.User.Id };
			var postUserProfile = new ProfileModel
			{
				profile = userProfile
			};
			_seamUserClientProxy.putUsersUpdate(postUserProfile, pathObject, CurrentSession.SessionToken, result =>
			{
				result.ProcessResult(() =>
				{
					UpdateUserData(localUser.User, result.ProfileModel._id, result.ProfileModel.profile);
					callback?.Invoke();
				}, () =>
				{
					RalteroLog.LogHandledException(new SeamUpdateYourProfileException(result.SeamResponse.Json));
					errorCallback?.Invoke();
				}, true);
			});
		}

		/// <summary>
		/// An empty id list fails at once without a request. Otherwise it builds an $in query with
		/// one JSON-quoted string per id, limits results to the id count and maps each returned
		/// user into a new T. The list order follows the server response.
		/// </summary>
		public void GetUserProfiles<T>(List<string> ids, Action<List<T>> callback, Action errorCallback) where T : IUser, new()
		{
			RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "C:\\mpjenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Library\\PackageCache\\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\\Scripts\\Authentication\\Implementations\\AuthenticationService.cs", methodname: nameof(GetUserProfiles));

			if (ids.Count == 0)
			{
				RalteroLog.LogError("AuthenticationService::GetUsersProfile - Empty list of ids");
				errorCallback?.Invoke();
				return;
			}

			// Example: ids a and b give {_id: {$in:["a","b"]}}. JsonConvert.ToString adds the
			// quotes and escapes any quote inside an id.
			var queryParameter = "{_id: {$in:[" + JsonConvert.ToString(ids[0]);

			for (var index = 1; index < ids.Count; index++)
			{
				queryParameter += "," + JsonConvert.ToString(ids[index]);
			}

			queryParameter += "]}}";

			_seamUserClientProxy.getUsersSearch(CurrentSession.SessionToken, new Dictionary<string, string>()
			{
				{"query", queryParameter},
				{"limit", ids.Count.ToString()},
				{"skip", "0"},
				{"sort", "{}"},
				{"projection", "{}"}
			}, result =>
			{
				result.ProcessResult(
				() =>
				{
					var list = new List<T>();

					foreach (var userModel in result.UsersModel)
					{
						var user = new T();
						UpdateUserData(user, userModel._id, userModel.profile);
						list.Add(user);
					}

					callback?.Invoke(list);
				},
				() =>
				{
					RalteroLog.LogHandledException(new SeamGetUserProfilesException(result.SeamResponse.Json));
					errorCallback?.Invoke();
				}, true);
			});
		}

		/// <summary>
		/// A successful response with no model or no valid value goes to errorCallback, not to
		/// callback with false.
		/// </summary>
		public void ValidateEmail(string email, Action<bool> callback, Action errorCallback)
		{
			var validateModel = new UsersV1ValidateEmailRequestModel { email = email };

			_seamUserClientProxy.postValidateEmail(validateModel, CurrentSession.SessionToken, result =>
			{
				result.ProcessResult(
				() =>
				{
					var isValid = result.UsersV1ValidateEmailResponseModel?.valid;

					if (isValid != null)
					{
						callback?.Invoke((bool)isValid);
					}
					else
					{
						errorCallback?.Invoke();
					}
				},
				() =>
				{
					RalteroLog.LogHandledException(new SeamValidateEmailException(result.SeamResponse.Json));
					errorCallback?.Invoke();
				}, true);
			});
		}
	}
}
