/*
 * Static helpers for arrays and dictionaries: building a string-keyed dictionary from parallel
 * arrays, random and weighted picks, linear search, slicing, last-element access and counter
 * increments.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Games.CalneVel
{
    public static class ListExtensions
    {
        /// <summary>
        /// Pairs keys and values by index, stopping at the shorter array; empty-string keys are
        /// skipped, and a repeated key makes Dictionary.Add throw.
        /// </summary>
        public static Dictionary<string, T> CreateDictionary<T>(string[] keys, T[] values)
        {
            Dictionary<string, T> ret = new Dictionary<string, T>();
            var cnt = Mathf.Min(keys.Length, values.Length);
            for (int i = 0; i < cnt; i++)
            {
                if (keys[i] != "")
                {
                    ret.Add(keys[i], values[i]);
                }
            }

            return ret;
        }

        // static helpers
        public static T GetRandom<T>(this T[] list)
        {
            // Unity's integer Random.Range excludes its maximum, so any index from 0 to Length-1
            // can be picked.
            return list[UnityEngine.Random.Range(0, list.Length)];
        }

        public static T GetWeighted<T>(this T[] list, float index, float[] weights)
        {
            return list[GetWeightedIndex(index, weights)];
        }

        /// <summary>
        /// The index is taken as a fraction of the weight total. With weights {1, 3} and index 0.5,
        /// the subtotal is 2, drops to 1 after weight 0 and to -2 after weight 1, so 1 is returned.
        /// If the subtotal never reaches zero, the last index is returned.
        /// </summary>
        public static int GetWeightedIndex(float index, float[] weights)
        {
            float total = 0.0f;
            for (int i=0; i<weights.Length; i++)
		    {
			    total += weights[i];
		    }

            float subtotal = index * total;
            for (int i=0; i<weights.Length; i++)
		    {
			    subtotal -= weights[i];
			    if (subtotal <= 0.0f)
			    {
				    return i;
			    }
		    }
		
		    return weights.Length - 1;
        }

        public static int IndexOf<T>(this T[] list, T elem) where T : IComparable
		{
			for (int i=0; i<list.Length; i++)
			{
				if (list[i].CompareTo(elem) == 0)
				{
					return i;
				}
			}
			
			return -1;
		}

        public static T[] Sublist<T>(this T[] list, int start, int count = -1)
        {
            if (count == -1)
            {
                count = list.Length - start;
            }
    
			T[] new_list = new T[count];
			for (int i=0; i<count; i++)
			{
				new_list[i] = list[i + start];
			}
			return new_list;
        }

        public static T Last<T>(this T[] list)
        {
            if (list == null || list.Length == 0)
            {
                return default(T);
            }

            return list[list.Length - 1];
        }
        

        public static int Increment<K>(this Dictionary<K, int> dict, K key, int amount = 1)
        {
            int value = 0;
            dict.TryGetValue(key, out value);
            dict[key] = value + amount;
            return value + amount;
        }
    }
}
