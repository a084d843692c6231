/*
 * Wraps a single CredentialModel in the credential property.
 */
using Seam.SDK.users.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.users.Model
{
	[JsonSerialization()]
public class ConvertModel
{
  public ConvertModel() { }
  public Seam.SDK.users.Model.CredentialModel credential { get; set; }
}
}
