using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public static class ListExtensions {

    public static Dictionary<string, T> CreateDictionary<T>(this string[] keys, T[] values) {
        Dictionary<string, T> dict = new Dictionary<string, T>();
        int max = Mathf.Min(keys.Length, values.Length);
        for (int i = 0; i < max; i++)
        {
            if (keys[i] != "")
                dict.Add(keys[i], values[i]);
        }
        return dict;
    }

    /// Retrieves a random element from the list
    public static T GetRandom<T>(this T[] list)
    {
        return list[UnityEngine.Random.Range(0, list.Length)];
    }

    /// Retrieves a random element from the list, weighing the probability by the array of weights table
    public static T GetWeighted<T>(this T[] list, float index, float[] weights)
    {
        return list[GetWeightedIndex(index, weights)];
    }

    /// Retrieves the index of the weighed probability, given the weights array
    public static int GetWeightedIndex(float index, float[] weights)
    {
        float total = 0;
        for (int i = 0; i < weights.Length; i++)
        {
            total += weights[i];
        }
        float ret = index * total;
        for (int i = 0; i < weights.Length; i++)
        {
            ret -= weights[i];
            if (ret <= 0)
            {
                return i;
            }
        }
        return weights.Length - 1;
    }

#if UNITY_WSA
    public static int IndexOf<T>( this T[] list, T elem ) where T : IComparable {
#else
    /// Retrieves the index of an element
    public static int IndexOf<T>(this T[] list, T elem) where T : IComparable
    {
#endif
        for (int index = 0; index < list.Length; index++)
        {
            if (list[index].CompareTo(elem) == 0)
            {
                return index;
            }
        }
        return -1;
    }

#if UNITY_WSA
    public static T[] Sublist<T>( this T[] list, int start, int count = -1 ) {
#else
    /// Returns a sub-list form start index, optionatlly specifying the length
    public static T[] Sublist<T>(this T[] list, int start, int count = -1)
    {
#endif
        if (count == -1)
            count = list.Length - start;

        T[] sub_list = new T[count];
        for(int i = 0; i < count; ++i)
        {
            sub_list[i] = list[i + start];
        }
        return sub_list;
    }

#if UNITY_WSA
    public static T Last<T>( this T[] list ) {
#else
    /// Retrieves the last element in the list
    public static T Last<T>(this T[] list)
    {
#endif
        if (list == null || list.Length == 0)
            return default(T);

        return list[list.Length - 1];
    }

    public static int Increment<K>(this Dictionary<K, int> dict, K key, int amount = 1)
    {
        int output = 0;
        dict.TryGetValue(key, out output);
        dict[key] = output + amount;
        return amount + output;
    }


}
