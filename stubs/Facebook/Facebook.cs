// Stand-in for Facebook.Unity (Facebook SDK for Unity): FB init/login/logout, AccessToken, login results, AddAllKVPFrom.
// No Facebook service is reachable here, so a login attempt ends with an error and no token.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public static class Utilities
    {
        /// <summary>Copies every entry of source into dest; a key already in dest takes the source value.</summary>
        public static void AddAllKVPFrom<T1, T2>(this IDictionary<T1, T2> dest, IDictionary<T1, T2> source)
        {
            foreach (var pair in source)
            {
                dest[pair.Key] = pair.Value;
            }
        }
    }

    public class AccessToken
    {
        public AccessToken(string tokenString, string userId)
        {
            TokenString = tokenString;
            UserId = userId;
        }

        /// <summary>The token of the logged-in user; null while nobody is logged in.</summary>
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; }
        public string UserId { get; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            callback?.Invoke(new LoginResult("Facebook login is not available"));
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        private sealed class LoginResult : ILoginResult
        {
            public LoginResult(string error)
            {
                Error = error;
                RawResult = "{\"error\":\"" + error + "\"}";
            }

            public string Error { get; }
            public bool Cancelled => false;
            public string RawResult { get; }
            public AccessToken AccessToken => null;
        }
    }
}

namespace Facebook.Unity.Settings
{
    public static class FacebookSettings
    {
        /// <summary>Which of the configured app ids FB.Init uses.</summary>
        public static int SelectedAppIndex { get; set; }
    }
}
