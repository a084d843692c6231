/*
 * Converts a DateTime to and from its tick count; FromJson needs a boxed long.
 */
namespace Seam.SDK.Utils.Json
{
	using System;

	public class JsonDateTimeTicksConverterAttribute : JsonConverterAttribute
	{
		public override object FromJson(object value)
		{
			return new DateTime((long)value);
		}

		public override object ToJson(object value)
		{
			return ((DateTime)value).Ticks;
		}
	}
}
