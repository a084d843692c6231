/*
 * An eagerly created singleton that holds a session token, an id, a profile map and a credential
 * list, shared by every caller of Instance. Each property stays null until other code assigns it.
 */
using System.Collections.Generic;
using Seam.SDK.users.Model;

namespace Seam.SDK {
    public sealed class SeamUserData {

        static readonly SeamUserData instance = new SeamUserData();
        private SeamUserData() {}
        public static SeamUserData Instance {
            get {
                return instance;
            }
        }

        public string sessionToken { get; set; }
        public string id { get; set; }
        public Dictionary<string, object> profile { get; set; }
        public List<CredentialModel> credentials { get; set; }
    }
}
