/*
 * Pretty-prints a JSON tree made of nested IDictionary and IList<object> values as indented text.
 * The public entry wraps the recursive output in braces with a four-space base indent. FormatJson
 * writes each entry on a new line with commas between entries. AppendItem recurses into
 * dictionaries at four more spaces and into lists at two more, and FormatValue writes scalars.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace Raltero.Slots.Utils.Json
{
	public static class JsonFormatter
	{
		public static string FormatJson(IDictionary<string, object> jsonData)
		{
			// The inner text starts with a newline per entry, so {"a":1} becomes "{", a newline,
			// four spaces and "a": 1, then a newline, "}" and a final newline.
			return string.Format("{{{1}{0}}}{0}", Environment.NewLine, FormatJson((IDictionary)jsonData, 4));
		}

		static string GetKeyName(string key)
		{
			string returnValue = string.Empty;

			// An empty or null key writes no name prefix, which is how list items are written.
			if (!string.IsNullOrEmpty(key))
			{
				returnValue = string.Format('\"'+"{0}"+'\"' + ": ", key);
			}

			return returnValue;
		}

		static void AppendItem(KeyValuePair<string, object> kvp, int indentLevel, string indent, StringBuilder sb)
		{
			if (kvp.Value is IDictionary)
			{
				// A nested dictionary's entries each start on their own line. The closing brace
				// goes on a new line at this item's indent, so an empty dictionary becomes "{", a
				// newline, the indent and "}".
				sb.AppendFormat("{0}{1}{{{2}{3}{0}}}", indent, GetKeyName(kvp.Key), FormatJson(kvp.Value as IDictionary, indentLevel + 4), Environment.NewLine);
			}
			else if (kvp.Value is IList<object>)
			{
				// Only IList<object> counts as an array. Other list types fall through to
				// FormatValue and are written with ToString.
				sb.AppendFormat("{0}{1}[", indent, GetKeyName(kvp.Key));

				int itemCount = 0;
				var list = kvp.Value as IList<object>;
				const int newIndentLevel = 2;
				int newIndentLevelTest = indentLevel + newIndentLevel;

				var newIndent = new string(' ', newIndentLevelTest);

				foreach (var item in list)
				{
					if (itemCount++ > 0)
					{
						sb.Append(',');
					}
					sb.AppendLine();

					AppendItem(new KeyValuePair<string, object>(string.Empty, item), newIndentLevelTest, newIndent, sb);
				}

				// The closing bracket sits on its own line at the parent indent, even when the
				// list is empty.
				sb.AppendFormat("{1}{0}]", indent, Environment.NewLine);
			}
			else
			{
				sb.AppendFormat("{0}{1}{2}", indent, GetKeyName(kvp.Key), FormatValue(kvp.Value));
			}
		}

		static string FormatValue(object value)
		{
			if (value == null) return "null";
			if (value is bool) return (bool)value ? "true" : "false";
			// Numbers and other non-string values are written as their ToString text, without
			// quotes.
			if (!(value is string)) return value.ToString();

			var sb = new StringBuilder("\"");
			foreach (char c in (string)value)
			{
				switch (c)
				{
					case '\"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (c < ' ') sb.AppendFormat("\\u{0:x4}", (int)c);
						else sb.Append(c);
						break;
				}
			}
			sb.Append('\"');
			return sb.ToString();
		}

		static string FormatJson(IDictionary jsonData, int indentLevel)
		{
			StringBuilder sb = new StringBuilder();

			string indent = new string(' ', indentLevel);
			int count = 0;
			
			foreach (object key in jsonData.Keys)
			{
				if (count++ > 0)
				{
					sb.Append(',');
				}
				sb.AppendLine();

				// A non-string key becomes null here and is written without a name.
				AppendItem(new KeyValuePair<string, object>(key as string, jsonData[key]), indentLevel, indent, sb);
			}

			return sb.ToString();
		}
	}
}
