namespace Seam.SDK.Utils.Json
{
	using System;
	
	[AttributeUsage(AttributeTargets.Property)]
	public class JsonPropertyAttribute : Attribute
	{
		public string Key { get; private set; }

		/// <summary>
		/// Key is the JSON name used in place of the property name.
		/// </summary>
		public JsonPropertyAttribute(string key)
		{
			this.Key = key;
		}
	}
}
