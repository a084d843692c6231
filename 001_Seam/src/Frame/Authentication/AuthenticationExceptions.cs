/*
 * Declares one exception type per failing login, logout, upgrade, profile or email-validation
 * call. Each only formats a fixed message with the reply or reason appended and adds no fields of
 * its own, so the message text is the whole payload.
 */
using System;

namespace Frame.Authentication
{
    /// <summary>
    /// Handled failures of the login, upgrade and profile calls, logged to crash analytics. Each
    /// carries the backend reply (or the Facebook error) in its message.
    /// </summary>
    public class SeamLoginFailureException : Exception
    {
        /// <summary>
        /// string.Format renders a null response as an empty tail, so a missing reply still gives a
        /// valid message rather than an error.
        /// </summary>
        public SeamLoginFailureException(string response) : base(string.Format("Seam login failed. Check response - {0}", response)) { }
    }

    public class SeamLoginSuccessWithErrorException : Exception
    {
        /// <summary>
        /// Marks a reply that counted as a success yet yielded no session model, kept apart from a
        /// plain login failure.
        /// </summary>
        public SeamLoginSuccessWithErrorException(string response) : base(string.Format("Seam login successful, but session model was null. Check response - {0}", response)) { }
    }

    public class SeamUserUpgradeException : Exception
    {
        /// <summary>
        /// This type and the last one take an error reason rather than a raw reply, hence "Reason"
        /// instead of "Check response" in the message.
        /// </summary>
        public SeamUserUpgradeException(string error) : base(string.Format("Seam user upgrade failed. Reason - {0}", error)) { }
    }

    public class SeamLogoutException : Exception
    {
        public SeamLogoutException(string response) : base(string.Format("Seam logout failed. Check response - {0}", response)) { }
    }

    public class SeamUpdateYourProfileException : Exception
    {
        public SeamUpdateYourProfileException(string response) : base(string.Format("Seam profile update failed. Check response - {0}", response)) { }
    }

    public class SeamGetUserProfilesException : Exception
    {
        public SeamGetUserProfilesException(string response) : base(string.Format("Seam user profiles search failed. Check response - {0}", response)) { }
    }

    public class SeamValidateEmailException : Exception
    {
        public SeamValidateEmailException(string response) : base(string.Format("Seam email validation failed. Check response - {0}", response)) { }
    }

    public class FacebookLoginFailedException : Exception
    {
        public FacebookLoginFailedException(string error) : base(string.Format("Facebook login failed. Reason - {0}", error)) { }
    }
}
