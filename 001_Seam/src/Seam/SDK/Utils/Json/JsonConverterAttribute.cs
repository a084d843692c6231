namespace Seam.SDK.Utils.Json
{
	using System;

	/// <summary>
	/// The base class passes values through unchanged; subclasses override one or both directions.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public abstract class JsonConverterAttribute : Attribute
	{
		/// <summary>
		/// Converts a json object to type it represents
		/// </summary>
		public virtual object FromJson(object value) { return value; }

		/// <summary>
		/// Converts a type to its Json representation
		/// </summary>
		public virtual object ToJson(object value) { return value; }
	}
}
