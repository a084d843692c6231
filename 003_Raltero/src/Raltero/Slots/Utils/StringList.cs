/*
 * Concrete, serializable list of strings, backed by ListWrapper's serialized array.
 */
using System;

namespace Raltero.Slots.Utils
{
	[Serializable]
	public class StringList : ListWrapper<string> 
	{
	}
}
