/*
 * Lets Unity serialize a dictionary by copying it into parallel key and value arrays before
 * saving, and rebuilding it from them after loading. Subclasses fix the generic types, and New
 * creates one with an empty dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Casino.Games.DW
{
	public abstract class SerializableDictionary<K, V> : ISerializationCallbackReceiver
	{
		[SerializeField]
		private K[] keys;
		[SerializeField]
		private V[] values;

		public Dictionary<K, V> dictionary;

		public static T New<T>() where T : SerializableDictionary<K,V>, new()
		{
			var t = new T ();
			t.dictionary = new Dictionary<K, V>();
			return t;
		}

		public void OnAfterDeserialize()
		{
			int count = keys.Length;
			dictionary = new Dictionary<K, V>(count);
			for (int i = 0; i < count; i++)
			{
				// A repeated key keeps the last value read for it.
				dictionary[keys[i]] = values[i];
			}

			keys = null;
			values = null;
		}
		
		public void OnBeforeSerialize()
		{
			int count = dictionary.Count;
			keys = new K[count];
			values = new V[count];
			int i = 0;
			
			foreach (var kvp in dictionary)
			{
				keys[i] = kvp.Key;
				values[i] = kvp.Value;
				++i;
			}
		}		
	}
}
