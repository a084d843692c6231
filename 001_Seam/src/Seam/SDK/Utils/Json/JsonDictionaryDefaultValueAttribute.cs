/*
 * Supplies a new empty string-keyed dictionary on each call, so instances never share one; keys
 * ignore case unless CaseSensitive is set.
 */
namespace Seam.SDK.Utils.Json
{
	using System;
	using System.Collections.Generic;
	
	[AttributeUsage(AttributeTargets.Property)]
	public class JsonDictionaryDefaultValueAttribute : JsonDefaultValueAttribute
	{
		public bool CaseSensitive { get; set; }
		
		public override object GetDefaultValue()
		{
			return new Dictionary<string, object>(CaseSensitive 
				? StringComparer.InvariantCulture 
				: StringComparer.InvariantCultureIgnoreCase);
		}
	}
}
