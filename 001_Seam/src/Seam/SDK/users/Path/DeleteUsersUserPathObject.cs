/*
 * Holds one id string for the DeleteUsersUser path, null until set.
 */
using Seam.SDK.users.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.users.Path
{
	[JsonSerialization()]
public class DeleteUsersUserPathObject
{
  public DeleteUsersUserPathObject() { }
  public string id { get; set; }
}
}
