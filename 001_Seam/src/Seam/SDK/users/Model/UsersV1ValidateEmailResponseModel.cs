/*
 * Holds valid as a nullable bool, so a response without the field leaves it null.
 */
using Seam.SDK.users.Model;
using Seam.SDK.Utils.Json;
using System;

namespace Seam.SDK.users.Model
{
	[JsonSerialization()]
public class UsersV1ValidateEmailResponseModel
{
  public UsersV1ValidateEmailResponseModel() { }
  public System.Nullable<bool> valid { get; set; }
}
}
