namespace Seam.SDK.Core
{
    /// <summary>
    /// Request modes by name, cast to int for the mode argument of SeamRequest. SESSION is for
    /// calls that carry the user's session token and are signed with the user secret.
    /// </summary>
    public enum RequestAuthType
    {
        APP = SeamClient.APP,
        USER = SeamClient.USER,
        MASTER = SeamClient.MASTER,
        USERAPP = SeamClient.USERAPP,
        SESSION = SeamClient.USER
    }
}
