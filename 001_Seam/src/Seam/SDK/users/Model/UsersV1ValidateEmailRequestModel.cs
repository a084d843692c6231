/*
 * Holds one email string for a validate-email request, null until set.
 */
using Seam.SDK.users.Model;
using Seam.SDK.Utils.Json;
using System;

namespace Seam.SDK.users.Model
{
	[JsonSerialization()]
public class UsersV1ValidateEmailRequestModel
{
  public UsersV1ValidateEmailRequestModel() { }
  public System.String email { get; set; }
}
}
