/*
 * Lets Unity serialize a dictionary by copying its entries into parallel key and value arrays
 * before serialization, then rebuilding the dictionary from those arrays afterwards. Subclasses
 * are created through New, which gives them an empty dictionary for OnBeforeSerialize to read.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Casino.Games.OVP
{
    public abstract class SerializableDictionary<K, V> : ISerializationCallbackReceiver
    {
        [SerializeField]
        private K[] keys;
        [SerializeField]
        private V[] values;

        public Dictionary<K, V> dictionary;

        public static T New<T>() where T : SerializableDictionary<K, V>, new()
        {
            var dict = new T();
            dict.dictionary = new Dictionary<K, V>();
            return dict;
        }

        /// <summary>
        /// Entries pair by position, so keys[i] maps to values[i]. A repeated key keeps the later
        /// value, because the indexer overwrites instead of throwing. The arrays are then dropped,
        /// which leaves the dictionary as the only live copy until the next save.
        /// </summary>
        public void OnAfterDeserialize()
        {
            var count = keys.Length;
            dictionary = new Dictionary<K, V>(count);

            for (var i = 0; i < count; i++)
                dictionary[keys[i]] = values[i];

            keys = null;
            values = null;
        }

        public void OnBeforeSerialize()
        {
            var count = dictionary.Count;
            keys = new K[count];
            values = new V[count];

            var i = 0;
            foreach (KeyValuePair<K, V> kvp in dictionary)
            {
                keys[i] = kvp.Key;
                values[i] = kvp.Value;
                i++;
            }
        }
    }
}
