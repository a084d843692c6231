/*
 * Pairs a profile dictionary with an IdsModel list of id strings.
 */
using Seam.SDK.users.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.users.Model
{
	[JsonSerialization()]
public class BulkUpdateModel
{
  public BulkUpdateModel() { }
  public System.Collections.Generic.Dictionary<string, object> profile { get; set; }
  public Seam.SDK.users.Model.IdsModel ids { get; set; }
}
}
