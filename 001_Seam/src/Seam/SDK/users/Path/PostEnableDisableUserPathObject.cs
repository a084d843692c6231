/*
 * Holds id and method strings for the PostEnableDisableUser path, each null until set.
 */
using Seam.SDK.users.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.users.Path
{
	[JsonSerialization()]
public class PostEnableDisableUserPathObject
{
  public PostEnableDisableUserPathObject() { }
  public string id { get; set; }
  public string method { get; set; }
}
}
