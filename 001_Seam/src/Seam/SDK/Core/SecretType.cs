namespace Seam.SDK.Core
{
    /// <summary>
    /// Which secrets may sign a request; cast to int it is the SeamClient mode passed to SeamRequest.
    /// </summary>
    public enum SecretType
    {
        /// <summary>The app secret.</summary>
        APP = SeamClient.APP,
        /// <summary>The app secret, or the master secret when the client operates as master.</summary>
        APP_MASTER = SeamClient.MASTER,
        /// <summary>The user secret when a session token is given, the app secret otherwise.</summary>
        APP_USER = SeamClient.USERAPP
    }
}
