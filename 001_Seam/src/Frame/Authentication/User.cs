/*
 * Holds a user's id, a downloaded picture and a loosely typed profile dictionary. The Facebook and
 * Apple fields are read-only properties that look up fixed keys in that dictionary on every read,
 * so they always reflect the current profile. Replacing the whole profile raises ProfileUpdated,
 * but changing its contents in place does not.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Frame.Authentication
{
    public class User : IUser
    {
        /// <summary>
        /// These are the keys under which the profile dictionary stores each attribute. The
        /// properties below read through them, so changing a value here changes which profile entry
        /// a property sees.
        /// </summary>
        public static class Attributes
        {
            public static readonly string 
            FbFirstName = "fbFirstName",
            FbName = "fbName",
            FbEmail = "fbEmail",
            FbPictureUrl = "fbPictureUrl",
            HasFacebook = "hasFacebook",
            HasApple = "hasApple",
            AppleDisplayName = "appleName",
            AppleSignInMail = "appleSignInMail",
            AppleEmail = "appleEmail",
            EarliestCreationDate = "earliestCreationDate";
        }

        public event Action ProfileUpdated;

        public string Id { get; set; }
        public string FbFirstName => GetStringAttribute(Attributes.FbFirstName);
        public string FbName => GetStringAttribute(Attributes.FbName);
        public string FbEmail => GetStringAttribute(Attributes.FbEmail);
        public string FbPictureUrl => GetStringAttribute(Attributes.FbPictureUrl);
        public bool HasFacebook => GetBoolAttribute(Attributes.HasFacebook);
        public bool HasApple => GetBoolAttribute(Attributes.HasApple);
        public string AppleDisplayName => GetStringAttribute(Attributes.AppleDisplayName);
        public string AppleSignInMail => GetStringAttribute(Attributes.AppleSignInMail);
        public string AppleEmail => GetStringAttribute(Attributes.AppleEmail);
        public string EarliestCreationDate => GetStringAttribute(Attributes.EarliestCreationDate);
        public Texture Picture { get; set; }
        /// <summary>
        /// The setter stores the new dictionary before raising ProfileUpdated, so handlers read the
        /// new values. Mutating the returned dictionary, as Clear does on logout, raises nothing.
        /// </summary>
        public Dictionary<string, object> Profile
        {
            get => _profile;
            set
            {
                _profile = value;
                ProfileUpdated?.Invoke();
            }
        }
        private Dictionary<string, object> _profile = new Dictionary<string, object>();

        /// <summary>
        /// A missing key leaves value null, which Convert.ToBoolean turns into false. A stored
        /// string is parsed, so "true" in any case becomes true, while other text throws
        /// FormatException.
        /// </summary>
        protected bool GetBoolAttribute(string name)
        {
            Profile.TryGetValue(name, out object value);
            return Convert.ToBoolean(value);
        }

        /// <summary>
        /// A missing key yields an empty string rather than null, because Convert.ToString of a
        /// null object returns String.Empty.
        /// </summary>
        protected string GetStringAttribute(string name)
        {
            Profile.TryGetValue(name, out object value);
            return Convert.ToString(value);
        }
    }
}
