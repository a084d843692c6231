namespace Raltero.Modules.Legal
{
    public static class DocumentNames
    {
        // We display the Privacy Policy to humans (e.g. in pop-ups). They read the word "Privacy" and understand that this 
        // is a link to the Privacy Policy.
        // The value below is what is shown in the Confirmation Version field of the GDPR consent.
        // So, to avoid confusing humans, we have to keep these two items in sync. That's why they are named the same.
        // If you really want to change the name of this thing, then communicate that GDPR needs a new confirmation version.
        public const string Terms = "ToS";
        public const string Privacy = "Privacy";
        public const string GDPR = "GDPR";
        /// <summary>
        /// Used as a document name, so the value includes spaces.
        /// </summary>
        public const string Marketing = "Marketing data usage";
    }
}
