/*
 * Builds indented JSON text by recursion: FormatJson walks a dictionary's entries and AppendItem
 * writes each one, recursing into nested dictionaries and lists. Every entry starts on a new line,
 * entries are separated by commas, and callers wrap the body in braces or brackets.
 */
namespace Seam.SDK.Utils.Json
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Text;
	using System;

	/// <summary>
	/// Pretty-prints nested dictionaries and lists using 4-space indents. Scalars are written as
	/// JSON values, with strings quoted and escaped.
	/// </summary>
	static public class JsonFormatter
	{
		static public string FormatJson( IDictionary<string, object> jsonData )
		{
			// Wraps the 4-space-indented body in braces and ends with a newline, so an empty
			// dictionary prints as braces on two lines.
			return string.Format( "{{{1}{0}}}{0}", Environment.NewLine, FormatJson( (IDictionary)jsonData, 4 ) );
		}

		static string GetKeyName( string key )
		{
			string keyName = string.Empty;
			if ( !string.IsNullOrEmpty( key ) )
				keyName = string.Format( "\"{0}\": ", key );
			return keyName;
		}

		static void AppendItem( KeyValuePair<string, object> kvp, int indentLevel, string indent, StringBuilder sb )
		{
			if ( kvp.Value is IDictionary )
			{
				sb.AppendFormat( "{0}{1}{{{2}{3}{0}}}", indent, GetKeyName( kvp.Key ), FormatJson( kvp.Value as IDictionary, indentLevel + 4 ), Environment.NewLine );
			}
			
			else if ( kvp.Value is IList<object> )
			{
				sb.AppendFormat( "{0}{1}[", indent, GetKeyName( kvp.Key ) );
				
				IList<object> values = kvp.Value as IList<object>;
				int groupedArrayCount = 0;
				// List items sit 2 spaces deeper than the list's own line: at indentLevel 4 they
				// get 6 spaces, and a dictionary inside gets 10.
				int baseArrayIndentLevel = indentLevel + 4 - 2;
				string baseArrayIndent = new string( ' ', baseArrayIndentLevel );
				foreach ( object item in values )
				{
					if ( groupedArrayCount++ > 0 )
						sb.Append( ',' );
					
					sb.AppendLine();
					AppendItem( new KeyValuePair<string, object>( string.Empty, item ), baseArrayIndentLevel, baseArrayIndent, sb );
				}
				sb.AppendFormat( "{1}{0}]", indent, Environment.NewLine );
			}
			
			else
			{
				sb.AppendFormat( "{0}", indent );
				// Any other value, including a list not typed as IList<object>, is serialized by
				// Json.NET on one line; list items have empty keys, so no key prefix is written.
				sb.AppendFormat( "{0}{1}", GetKeyName( kvp.Key ), Newtonsoft.Json.JsonConvert.SerializeObject( kvp.Value ) );
			}
		}

		static string FormatJson( IDictionary jsonData, int indentLevel )
		{
			int kvpCount = 0;

			StringBuilder combinedJson = new StringBuilder();

			string indent = new string( ' ', indentLevel );

			foreach ( object key in jsonData.Keys )
			{
				if ( kvpCount++ > 0 )
					combinedJson.Append( ',' );
				combinedJson.AppendLine();
				AppendItem( new KeyValuePair<string, object>( key as string, jsonData[key] ), indentLevel, indent, combinedJson );
			}
			
			return combinedJson.ToString();
		}
    }
}
