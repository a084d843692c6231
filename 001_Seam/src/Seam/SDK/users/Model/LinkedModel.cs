/*
 * Holds one id string, which is null until set.
 */
using Seam.SDK.users.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.users.Model
{
	[JsonSerialization()]
public class LinkedModel
{
  public LinkedModel() { }
  public string id { get; set; }
}
}
