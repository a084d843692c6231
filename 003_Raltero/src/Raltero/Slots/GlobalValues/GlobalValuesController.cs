/*
 * Keeps the global values in memory with one dictionary per type, so the same ID can hold a bool,
 * an int, a float and a string at once without clashing. Setters add or overwrite an entry.
 * Getters never fail on a missing ID; they log a warning and return false, 0, 0 or an empty
 * string.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.GlobalValues
{
	/// <inheritdoc />
    public class GlobalValuesController : IGlobalValuesReader, IGlobalValuesWriter
    {
		private readonly Dictionary<string, bool> boolValues = new Dictionary<string, bool>();
		private readonly Dictionary<string, int> intValues = new Dictionary<string, int>();
		private readonly Dictionary<string, float> floatValues = new Dictionary<string, float>();
		private readonly Dictionary<string, string> stringValues = new Dictionary<string, string>();

		/// <inheritdoc />
		public void SetBool(string valueID, bool value)
		{
			// The indexer overwrites any existing entry; a null ID makes Dictionary throw
			// ArgumentNullException here and in every other setter and getter.
			boolValues[valueID] = value;
		}

		/// <inheritdoc />
		public void SetInt(string valueID, int value)
		{
			intValues[valueID] = value;
		}

		/// <inheritdoc />
		public void SetFloat(string valueID, float value)
		{
			floatValues[valueID] = value;
		}

		/// <inheritdoc />
		public void SetString(string valueID, string value)
		{
			stringValues[valueID] = value;
		}

		/// <inheritdoc />
		public bool GetBool(string valueID)
		{
			var value = false;
			// On a miss, TryGetValue leaves value at default(bool), which is the false returned.
			if (!boolValues.TryGetValue(valueID, out value))
			{
				UnityEngine.Debug.LogWarningFormat("Global bool value '{0}' is not set", valueID);
			}
			return value;
		}

		/// <inheritdoc />
		public int GetInt(string valueID)
		{
			var value = 0;
			if (!intValues.TryGetValue(valueID, out value))
			{
				UnityEngine.Debug.LogWarningFormat("Global int value '{0}' is not set", valueID);
			}
			return value;
		}

		/// <inheritdoc />
		public float GetFloat(string valueID)
		{
			var value = 0f;
			if (!floatValues.TryGetValue(valueID, out value))
			{
				UnityEngine.Debug.LogWarningFormat("Global float value '{0}' is not set", valueID);
			}
			return value;
		}

		/// <inheritdoc />
		public string GetString(string valueID)
		{
			var value = string.Empty;
			if (!stringValues.TryGetValue(valueID, out value))
			{
				// On a miss, TryGetValue sets the out value to null, so the empty string must be
				// assigned again here.
				value = string.Empty;
				UnityEngine.Debug.LogWarningFormat("Global string value '{0}' is not set", valueID);
			}
			return value;
		}
	}
}
