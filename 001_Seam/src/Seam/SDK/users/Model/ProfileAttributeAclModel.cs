/*
 * Pairs an attribute string with an id string. AclModel holds a list of these.
 */
using Seam.SDK.users.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.users.Model
{
	[JsonSerialization()]
public class ProfileAttributeAclModel
{
  public ProfileAttributeAclModel() { }
  public string attribute { get; set; }
  public string id { get; set; }
}
}
