/*
 * Property attribute carrying a default value given to its constructor; subclasses can override
 * GetDefaultValue to build a value instead.
 */
namespace Seam.SDK.Utils.Json
{
	using System;

	[AttributeUsage(AttributeTargets.Property)]
	public class JsonDefaultValueAttribute : Attribute
	{
		protected JsonDefaultValueAttribute() { }

		public JsonDefaultValueAttribute(object defaultValue)
		{
			this.DefaultValue = defaultValue;
		}

		/// <summary>
		/// The default value for this type
		/// </summary>
		private object DefaultValue { get; set; }

		
		public virtual object GetDefaultValue()
		{
			return this.DefaultValue;
		}
	}
}
