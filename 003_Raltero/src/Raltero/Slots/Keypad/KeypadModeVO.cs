/*
 * A named keypad mode with one state entry per element. The ID-list constructor creates
 * default-state entries, and the other constructor stores the given list as is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Raltero.Slots.Keypad
{
	[Serializable]
	public class KeypadModeVO
	{
		[SerializeField]
		public string ID = "New mode name";
		[SerializeField]
		public List<KeypadElementStateVO> elements = new List<KeypadElementStateVO>();

		public KeypadModeVO(List<KeypadElementID> keypadElementIds)
		{
			elements.AddRange(keypadElementIds.Select(x => new KeypadElementStateVO(x)));
		}

		public KeypadModeVO(string id, List<KeypadElementStateVO> elements)
		{
			ID = id;
			this.elements = elements;
		}
	}
}
