namespace Seam.SDK.Core
{
    /// <summary>
    /// Request modes by the credentials a call carries; each value is a SeamClient mode, so it goes
    /// straight into the int mode of SeamRequest.
    /// </summary>
    public static class AuthType
    {
        /// <summary>Client (app) credentials only, for calls made before any user session exists.</summary>
        public const int Client = SeamClient.APP;
        /// <summary>The user's session token signs the call.</summary>
        public const int SessionToken = SeamClient.USER;
        /// <summary>The user secret when a session token is given, the app secret otherwise.</summary>
        public const int Any = SeamClient.USERAPP;
    }
}
