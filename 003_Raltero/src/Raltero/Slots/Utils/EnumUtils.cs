/*
 * Enum helpers. GetEnumDescription returns the Description attribute text on an enum value's
 * field, or the value's name when there is none. HasFlag tests ints or boxed int-based values.
 */
using System;
using System.ComponentModel;
using UnityEngine;

namespace Raltero.Slots.Utils
{
    public static class Enumeration
    {
        public static string GetEnumDescription(this Enum value)
        {
            DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString())
                .GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }
    }
	
	public static class EnumUtils {

		public static bool HasFlag(int combilnedValue, int flagValue)
		{
			// True when any bit overlaps, so a multi-bit flag matches partially: 5 and 6 give 4,
			// which is true. Flag 0 always gives false.
			return (combilnedValue & flagValue) != 0;
		}

		public static bool HasFlag(object combinedValue, object flagValue)
		{
			return HasFlag((int)combinedValue, (int)flagValue);
		}
	}
}
