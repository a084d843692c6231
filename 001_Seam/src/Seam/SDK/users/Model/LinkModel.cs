/*
 * Holds a list of CredentialModel entries, which stays null until assigned.
 */
using Seam.SDK.users.Model;
using Seam.SDK.Utils.Json;
using System.Collections.Generic;

namespace Seam.SDK.users.Model
{
	[JsonSerialization()]
public class LinkModel
{
  public LinkModel() { }
   public List<CredentialModel> credentials { get; set; }
}
}
