using UnityEngine;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

namespace Games.classic_video_poker.ScriptsOnly.Scripts.Utils
{
/// <summary>
/// Unity cannot serialize Dictionary directly, so it is mirrored into parallel key and value arrays
/// around serialization.
/// </summary>
public abstract class SerializableDictionary<K, V> : ISerializationCallbackReceiver
{
	// These hold the serialized form of the dictionary.
	[SerializeField] private K[] keys;
	[SerializeField] private V[] values;

	// Not automatically saved, must derive from SerializableDictionary and serialize the instance this is contained in.
	public Dictionary<K, V> dictionary;

	/// <summary>
	/// Constructs a new instance.
	/// </summary>
	public static T New<T>() where T : SerializableDictionary<K, V>, new()
	{
		// Use New rather than plain construction so the dictionary is never null before the first
		// serialization.
		T d = new T();
		d.dictionary = new Dictionary<K, V>();
		return d;
	}

	/// <summary>
	/// Action called by Unity after this is deserialized.
	/// </summary>
	public void OnAfterDeserialize()
	{
		// Keys and values are expected to be the same length; with duplicate keys the later value
		// wins.
		var count = keys.Length;
		dictionary = new Dictionary<K, V>(count);

		for (int i = 0; i < count; ++i)
			dictionary[keys[i]] = values[i];

		// The arrays are dropped after rebuilding so the dictionary is the only live copy until
		// the next save.
		keys = null;
		values = null;
	}

	/// <summary>
	/// Action called by Unity before this is serialized.
	/// </summary>
	public void OnBeforeSerialize()
	{
		var count = dictionary.Count;
		keys = new K[count];
		values = new V[count];

		int i = 0;
		foreach (KeyValuePair<K, V> kvp in dictionary)
		{
			keys[i] = kvp.Key;
			values[i] = kvp.Value;
			i++;
		}
	}
}
}
