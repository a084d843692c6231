/*
 * Holds the profile dictionary, session token and _id strings, each null until set.
 */
using Seam.SDK.users.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.users.Model
{
	[JsonSerialization()]
public class AuthenticatedModel
{
  public AuthenticatedModel() { }
  public System.Collections.Generic.Dictionary<string, object> profile { get; set; }
  public string sessionToken { get; set; }
  public string _id { get; set; }
}
}
