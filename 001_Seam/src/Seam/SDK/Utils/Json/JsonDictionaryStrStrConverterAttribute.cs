/*
 * Converts a parsed dictionary of objects into a string-to-string dictionary via Convert.ToString;
 * non-dictionary input yields null.
 */
namespace Seam.SDK.Utils.Json
{
	using System;
	using System.Collections.Generic;
	
	public class JsonDictionaryStrStrConverterAttribute : JsonConverterAttribute
	{
		public bool CaseSensitive { get; set; }
		
		public override object FromJson(object value)
		{
			IDictionary<string, object> valueDict = value as IDictionary<string, object>;
			if (valueDict == null)
				return null;

			// Unless CaseSensitive is set, keys differing only in case collapse to the last one
			// read.
			IDictionary<string, string> returnDict = new Dictionary<string, string>(CaseSensitive 
				? StringComparer.InvariantCulture 
				: StringComparer.InvariantCultureIgnoreCase);
			foreach ( var pair in valueDict )
			{
				returnDict[pair.Key] = Convert.ToString(pair.Value);
			}
			return returnDict;
		}
	}
}
