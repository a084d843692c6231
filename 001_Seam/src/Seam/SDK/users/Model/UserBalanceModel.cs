/*
 * Holds balance as a nullable double, so check HasValue before reading it.
 */
using Seam.SDK.users.Model;
using Seam.SDK.Utils.Json;
using System;

namespace Seam.SDK.users.Model
{
	[JsonSerialization()]
public class UserBalanceModel
{
	public UserBalanceModel() { }
	public System.Nullable<double> balance { get; set; }
}
}
