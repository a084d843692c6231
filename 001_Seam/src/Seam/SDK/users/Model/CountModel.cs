/*
 * Holds count as a nullable double, so check HasValue before reading it.
 */
using Seam.SDK.users.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.users.Model
{
	[JsonSerialization()]
public class CountModel
{
  public CountModel() { }
  public System.Nullable<double> count { get; set; }
}
}
