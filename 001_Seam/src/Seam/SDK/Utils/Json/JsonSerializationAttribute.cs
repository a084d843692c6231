namespace Seam.SDK.Utils.Json
{
	using System;
	
	/// <summary>
	/// A class-level marker; the models above carry it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class JsonSerializationAttribute : Attribute
	{
	}
}
