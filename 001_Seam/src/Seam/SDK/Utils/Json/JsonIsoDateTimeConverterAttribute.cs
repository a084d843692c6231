/*
 * Writes DateTimes as UTC text in a configurable format, ISO 8601 round-trip by default, and reads
 * text back as UTC.
 */
namespace Seam.SDK.Utils.Json
{
	using System;
	using System.Globalization;
	
	public class JsonIsoDateTimeConverterAttribute : JsonConverterAttribute
	{
		public const string DefaultDateFormat = "o";
		
		public JsonIsoDateTimeConverterAttribute()
		{
			this.DateFormat = DefaultDateFormat;
		}

		public JsonIsoDateTimeConverterAttribute( string dateFormat )
		{
			this.DateFormat = dateFormat;
		}
		
		public string DateFormat { get; set; }

		public override object FromJson( object value )
		{
			DateTime dt;
			// Unparseable text yields DateTime.MinValue instead of throwing; the null provider
			// means the current culture governs parsing.
			if ( !DateTime.TryParse( value.ToString(), null, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out dt ) )
				return DateTime.MinValue;
			// Text with no offset is treated as UTC, matching what ToJson writes.
			return dt.ToUniversalTime();
		}

		public override object ToJson(object value)
		{
			var dt = (DateTime)value;
			dt = dt.ToUniversalTime();
			
			// A null DateFormat falls back to the round-trip format.
			return dt.ToString( DateFormat ?? DefaultDateFormat );
		}
	}
}
