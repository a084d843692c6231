/*
 * Holds one _id string, which is null until set.
 */
using Seam.SDK.users.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.users.Model
{
	[JsonSerialization()]
public class ValidatedModel
{
  public ValidatedModel() { }
  public string _id { get; set; }
}
}
