/*
 * A Unity property attribute that carries a Type, which is set once in the constructor and read
 * back through propType.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.Utils
{
	public class BitMaskSelectorAttribute : PropertyAttribute
	{
		private System.Type _propType;

        public Type propType
        {
            get
            {
                return _propType;
            }
        }

        public BitMaskSelectorAttribute(System.Type propType)
        {
            _propType = propType;
        }
    }
}
