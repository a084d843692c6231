/*
 * Holds a profile dictionary with object values and an _id string.
 */
using Seam.SDK.users.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.users.Model
{
	[JsonSerialization()]
public class ProfileModel
{
  public ProfileModel() { }
  public System.Collections.Generic.Dictionary<string, object> profile { get; set; }
  public string _id { get; set; }
}
}
