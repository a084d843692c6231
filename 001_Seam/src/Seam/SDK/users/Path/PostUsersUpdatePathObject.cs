/*
 * Holds one uid string for the PostUsersUpdate path, null until set.
 */
using Seam.SDK.users.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.users.Path
{
	[JsonSerialization()]
public class PostUsersUpdatePathObject
{
  public PostUsersUpdatePathObject() { }
  public string uid { get; set; }
}
}
