/*
 * A flat bag of settable credential fields, all strings except the two dictionaries. Any unset
 * field stays null.
 */
using Seam.SDK.users.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.users.Model
{
	[JsonSerialization()]
public class CredentialModel
{
  public CredentialModel() { }
  public string id { get; set; }
  public string type { get; set; }
  public string facebookId { get; set; }
  public string userId { get; set; }
  public string silentId { get; set; }
  public string mesmoId { get; set; }
  public string seedId { get; set; }
  public string deviceUserName { get; set; }
  public string gsncomId { get; set; }
  public string username { get; set; }
  public string password { get; set; }
  /// <summary>
  /// The headers and parameters dictionaries have object values, so readers must cast or type-check
  /// each entry.
  /// </summary>
  public System.Collections.Generic.Dictionary<string, object> headers { get; set; }
  public System.Collections.Generic.Dictionary<string, object> parameters { get; set; }
  public string accessToken { get; set; }
  public string authCode { get; set; }
  public string sessionToken { get; set; }
  public string email { get; set; }
  public string muc { get; set; }
  public string appleId { get; set; }
}
}
