namespace Seam.SDK.Utils.Json
{
	using System;

	public class JsonTimeSpanTicksConverterAttribute : JsonConverterAttribute
	{
		public override object FromJson(object value)
		{
			// Expects a boxed long, just like the DateTime ticks converter.
			return new TimeSpan((long)value);
		}

		public override object ToJson(object value)
		{
			return ((TimeSpan)value).Ticks;
		}
	}
}
