/*
 * Property-only marker attribute with no members or data.
 */
namespace Seam.SDK.Utils.Json
{
	using System;

	[AttributeUsage(AttributeTargets.Property)]
	public class JsonIgnoreAttribute : Attribute
	{
	}
}
