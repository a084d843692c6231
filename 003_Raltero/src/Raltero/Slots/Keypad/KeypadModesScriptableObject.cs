/*
 * Editor-created asset holding the keypad modes that GlobalKeypadPM searches by ID when a mode is
 * set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.Keypad
{
	[CreateAssetMenu(fileName = "NewKeypadModes", menuName = "Slot Production Kit/KeypadModes", order = 1)]
	public class KeypadModesScriptableObject : ScriptableObject
	{
		[SerializeField]
		public List<KeypadModeVO> modes = new List<KeypadModeVO>();
	}
}
