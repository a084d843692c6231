/*
 * Concrete, serializable list of ints, backed by ListWrapper's serialized array.
 */
using System;

namespace Raltero.Slots.Utils
{
	[Serializable]
	public class IntList : ListWrapper<int>
	{
	}
}
