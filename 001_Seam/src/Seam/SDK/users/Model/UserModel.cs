/*
 * Holds a user's _id, a profile dictionary and a list of CredentialModel entries. Both collections
 * stay null until assigned.
 */
using Seam.SDK.users.Model;
using Seam.SDK.Utils.Json;
using System.Collections.Generic;

namespace Seam.SDK.users.Model
{
	[JsonSerialization()]
	public class UserModel
	{
		public UserModel() { }
		public string _id { get; set; }
		public System.Collections.Generic.Dictionary<string, object> profile { get; set; }
		public System.Collections.Generic.List<Seam.SDK.users.Model.CredentialModel> credentials { get; set; }
	}
}
