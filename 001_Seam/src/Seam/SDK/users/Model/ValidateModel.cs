/*
 * Holds one sessionToken string, which is null until set.
 */
using Seam.SDK.users.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.users.Model
{
	[JsonSerialization()]
public class ValidateModel
{
  public ValidateModel() { }
  public string sessionToken { get; set; }
}
}
