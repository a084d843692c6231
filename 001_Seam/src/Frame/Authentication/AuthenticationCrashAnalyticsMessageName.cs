namespace Frame.Authentication
{
    /// <summary>
    /// Breadcrumb messages left by AuthenticationService.
    /// </summary>
    public static class AuthenticationCrashAnalyticsMessageName
    {
        public const string AppleLoginSuccess = "Apple Login Success";
    }
}
