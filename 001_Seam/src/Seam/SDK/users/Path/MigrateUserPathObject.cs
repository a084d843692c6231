/*
 * Holds fromid and toid strings for the MigrateUser path, each null until set.
 */
using Seam.SDK.users.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.users.Path
{
	[JsonSerialization()]
public class MigrateUserPathObject
{
  public MigrateUserPathObject() { }
  public string fromid { get; set; }
  public string toid { get; set; }
}
}
