/*
 * Holds id and type strings for the GetUserRetrieveBalance path, each null until set.
 */
using Seam.SDK.users.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.users.Path
{
	[JsonSerialization()]
public class GetUserRetrieveBalancePathObject
{
  public GetUserRetrieveBalancePathObject() { }
  public string id { get; set; }
  public string type { get; set; }
}
}
