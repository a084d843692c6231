using System;
using System.Collections.Generic;
using Seam.SDK;
using Seam.SDK.Core;
using Seam.SDK.users;
using Seam.SDK.users.Model;
using Seam.SDK.users.Result;
using UnityEngine;

namespace Frame.Authentication.Mocks
{
    public class AuthenticationServiceMock : IAuthenticationService
    {
        private readonly SeamUsersClient _seamUserService;

        /// <summary>
        /// A new NetworkSessionMock is built on each read from whatever token SeamUserData holds at
        /// that moment, so it can be null before login or after Logout.
        /// </summary>
        public INetworkSession CurrentSession => new NetworkSessionMock(SeamUserData.Instance.sessionToken);

        public AuthenticationServiceMock(SeamEnvironment environment, SeamOptions options)
        {
            // The client is built once from the environment's region, stage, endpoint, app
            // identifiers and secrets, together with the options.
            _seamUserService = SeamUsersClient.Builder().Build(
                environment.region, environment.stage, environment.endPoint, environment.appId, environment.appSecret,
                environment.userSecret, environment.masterSecret, options);
        }

        public void LoginAsGuestAsync(IUserModel localUser, Action<INetworkSession> callback, Action<int, string> errorCallback)
        {
            var silentCredential = new CredentialModel();
            // The credential type "silent" together with the device ID identifies the user, so
            // every login from the same device resolves to the same account.
            silentCredential.silentId = SeamUtil.GetDeviceId();
            silentCredential.type = "silent";
            var creds = new List<CredentialModel> {silentCredential};
            
            var deviceIdUser = new Seam.SDK.users.Model.UserModel();
            deviceIdUser.credentials = creds;

            _seamUserService.postUsersAuthenticate(deviceIdUser, result =>
            {
                Networking.SEAMTools.ProcessResult(result, () =>
                {
                    // Because the stored state lives in SeamUserData.Instance, a later login
                    // overwrites the earlier token, id, profile and credentials.
                    UnityEngine.Debug.LogWarning(">>>>>Seam authenticate: " + result.AuthenticatedModel.sessionToken);
                    
                    SeamUserData.Instance.sessionToken = result.AuthenticatedModel.sessionToken;
                    SeamUserData.Instance.id = result.AuthenticatedModel._id;
                    SeamUserData.Instance.profile = result.AuthenticatedModel.profile;
                    
                    SeamUserData.Instance.credentials = creds;
                    // The callback gets null instead of a session; the session can be read through
                    // CurrentSession once the token is stored.
                    callback(null);
                }, () =>
                {
                    Logger.RalteroLog.LogError(">>>>>Seam authenticate error: " + result.SeamError.message);  
                    // On failure the error is only logged and callback(null) is still called;
                    // errorCallback is not invoked on this path.
                    callback(null);
                }, true);
            });
        }

        public bool IsPrebootstrapCompleted => true;

        public void CompletePrebootstrap(Action callback, Action<int, string> errorCallback)
        {
            // Prebootstrap is always reported complete, so this only invokes the callback at once.
            callback?.Invoke();
        }

        /// <summary>
        /// The mock has no social login; Facebook and Apple sign in with the same silent device
        /// credential as a guest.
        /// </summary>
        public void LoginWithFB(IUserModel localUser, Action<INetworkSession> callback, Action<int, string> errorCallback, Action cancelCallback)
        {
            LoginAsGuestAsync(localUser, callback, errorCallback);
        }

        public void LoginWithApple(IUserModel localUser, Action<INetworkSession> callback, Action<int, string> errorCallback, Action cancelCallback)
        {
            LoginAsGuestAsync(localUser, callback, errorCallback);
        }

        public void LinkGuestToFB(IUserModel localUser, Action sucessCallback, Action<int, string> failCallback, Action cancelCallback)
        {
            // Linking and conversion make no request and report success right away.
            sucessCallback?.Invoke();
        }

        public void ConvertGuestToFB(IUserModel localUser, Action sucessCallback, Action<int, string> failCallback, Action cancelCallback)
        {
            sucessCallback?.Invoke();
        }

        public void LinkGuestToApple(IUserModel localUser, Action successCallback, Action<string> failCallback, Action cancelCallback)
        {
            successCallback?.Invoke();
        }

        /// <summary>
        /// Invalidating drops the token held in SeamUserData; the callback runs either way.
        /// </summary>
        public void Logout(bool invalidateSeamSession, Action callback)
        {
            if (invalidateSeamSession)
            {
                SeamUserData.Instance.sessionToken = null;
            }

            callback?.Invoke();
        }

        public bool HasValidSession()
        {
            // Validity only means a non-empty token is stored; it is not checked against the
            // server.
            return !string.IsNullOrEmpty(SeamUserData.Instance.sessionToken);
        }

        public void DeleteUser(string userId, Action callback, Action errorCallback)
        {
            callback?.Invoke();
        }

        public void UpdateProfile(IUserModel localUser, Dictionary<string, object> userProfile, Action callback = null, Action errorCallback = null)
        {
            callback?.Invoke();
        }

        public void SetProfile(IUserModel localUser, Dictionary<string, object> userProfile, Action callback = null, Action errorCallback = null)
        {
            callback?.Invoke();
        }

        /// <summary>
        /// The mock knows no other users, so the list is always empty.
        /// </summary>
        public void GetUserProfiles<T>(List<string> ids, Action<List<T>> callback, Action errorCallback = null) where T : IUser, new()
        {
            callback?.Invoke(new List<T>());
        }

        public void ValidateEmail(string email, Action<bool> callback, Action errorCallback)
        {
            // Only non-empty input with an '@' passes: "a@b" gives true, "ab" gives false, and
            // even "@" alone gives true.
            callback?.Invoke(!string.IsNullOrEmpty(email) && email.Contains("@"));
        }

        /// <summary>
        /// Draws a centered IMGUI panel for picking a numbered test user and raises LoginPressed
        /// with the chosen name. It stays disabled until ShowError re-enables it after a failure.
        /// </summary>
        public class SeamStandaloneLoginDialogue : MonoBehaviour
        {
            private const int TEST_USER_COUNT_BASE = 1;
            private const int TEST_USER_COUNT = 50;
            private const int FONT_SIZE = 16;
            private const string TEST_USER_PREFIX = "test-user-";
            private const string PLAYER_PREFS_KEY = "SeamStandaloneUserNumber";

            private Vector2 _scrollPosition;
            private string _errorMessage = "";
            private bool isGuiEnabled = true;

            /// <summary>
            /// Subscribing an empty handler at declaration means LoginPressed can be raised without
            /// a null check.
            /// </summary>
            public event Action<string> LoginPressed = _ => { };

            private void OnGUI()
            {
                GUI.enabled = isGuiEnabled;
                var prevLabelSize = GUI.skin.label.fontSize;
                // The label size is saved first, because box, button and label fonts are all set
                // to 16 and are put back at the end of OnGUI. All three are restored to the
                // label's earlier size.
                GUI.skin.box.fontSize = GUI.skin.button.fontSize = GUI.skin.label.fontSize = FONT_SIZE;

                // The panel covers 70% of the width and 90% of the height, centered. On 1920x1080
                // it is 1344x972 at (288, 54).
                var width = Screen.width * 0.7f;
                var height = Screen.height * 0.9f;
                var x = (Screen.width - width) * 0.5f;
                var y = (Screen.height - height) * 0.5f;

                // Every row, text field and button alike, is 10% of the screen height.
                var _height = GUILayout.Height(Screen.height * 0.1f);
                GUILayout.BeginArea(new Rect(x, y, width, height));
                GUILayout.BeginVertical("Box");
                GUILayout.Label("Select or write your test user number:");

                GUILayout.BeginHorizontal();
                // The field shows the last number stored in PlayerPrefs, or "1000" if none is
                // stored.
                var user = GUILayout.TextField(PlayerPrefs.GetString(PLAYER_PREFS_KEY, "1000"),
                    _height);
                if (GUILayout.Button("Login", _height))
                {
                    ProceedLogin(user);
                }
                GUILayout.EndHorizontal();

                _scrollPosition = GUILayout.BeginScrollView(_scrollPosition);
                // This lists buttons for users 1 through 50: TEST_USER_COUNT_BASE plus 0..49.
                for (var i = 0; i < TEST_USER_COUNT; i++)
                {
                    var userNumber = TEST_USER_COUNT_BASE + i;
                    if (GUILayout.Button(userNumber.ToString(), _height))
                    {
                        ProceedLogin(userNumber.ToString());
                    }
                }

                GUILayout.EndScrollView();

                if (!string.IsNullOrEmpty(_errorMessage))
                    GUILayout.Label($"ERROR: {_errorMessage}", GUILayout.Height(Screen.height * 0.2f));

                GUILayout.EndVertical();
                GUILayout.EndArea();
                GUI.skin.box.fontSize = GUI.skin.button.fontSize = GUI.skin.label.fontSize = prevLabelSize;
                GUI.enabled = true;
            }

            private void ProceedLogin(string user)
            {
                // The GUI is disabled until ShowError turns it back on, so a second press cannot
                // start another login during the first.
                isGuiEnabled = false;
                _errorMessage = "";


                PlayerPrefs.SetString(PLAYER_PREFS_KEY, user);
                PlayerPrefs.Save();

                // The raised name is the prefix plus the number, for example "test-user-7".
                LoginPressed(TEST_USER_PREFIX + user);
            }

            public void Remove()
            {
                // This destroys only this component; the GameObject it sits on is kept.
                Destroy(this);
            }

            public void ShowError(SeamError seamErrorMessage)
            {
                isGuiEnabled = true;
                _errorMessage = $"{seamErrorMessage.code} - {seamErrorMessage.message}";
            }
        }


        public class NetworkSessionMock : INetworkSession
        {
            /// <summary>
            /// CurrentUser and IsValid are never assigned, so they stay null and false; only the
            /// token carries data.
            /// </summary>
            public INetworkUser CurrentUser { get; }

            public string SessionToken { get; set; }

            public bool IsValid { get; }

            public NetworkSessionMock(string sessionToken)
            {
                SessionToken = sessionToken;
            }
        }
    }
}
