using System;
using System.Collections.Generic;

/// <summary>
/// Helpers for plain arrays.
/// </summary>
public static class ArrayHelper
{
	/// <summary>
	/// Removes every element equal to item, shrinking the array; e.g. { a, null, b, null } less null gives { a, b }.
	/// </summary>
	public static void Remove<T>(ref T[] array, T item)
	{
		if (array == null)
		{
			return;
		}
		List<T> kept = new List<T>(array.Length);
		foreach (T element in array)
		{
			if (!EqualityComparer<T>.Default.Equals(element, item))
			{
				kept.Add(element);
			}
		}
		array = kept.ToArray();
	}
}
