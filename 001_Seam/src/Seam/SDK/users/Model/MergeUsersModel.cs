/*
 * Holds two id strings, fromId and toId, each null until set.
 */
using Seam.SDK.users.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.users.Model
{
	[JsonSerialization()]
public class MergeUsersModel
{
  public MergeUsersModel() { }
  public string fromId { get; set; }
  public string toId { get; set; }
}
}
