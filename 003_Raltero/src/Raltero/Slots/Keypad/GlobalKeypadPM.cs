/*
 * Presenter that turns a mode name into the element states configured for it and broadcasts them
 * to subscribers such as GlobalKeypadView.
 */
using System;
using System.Collections.Generic;

namespace Raltero.Slots.Keypad
{
	public class GlobalKeypadPM : IGlobalKeypadExecutor, IGlobalKeypadPM
	{
		private KeypadModesScriptableObject _keypadModes;
		public event Action<List<KeypadElementStateVO>> KeypadModeUpdated;
		
		public GlobalKeypadPM(KeypadModesScriptableObject keypadModes)
		{
			_keypadModes = keypadModes;
		}
	
		public void SetMode(string modeName)
		{
			// Find returns the first mode whose ID matches exactly and case-sensitively, so with
			// duplicate names the earlier entry wins.
			var keypadMode = _keypadModes.modes.Find(x => x.ID == modeName);
			if (keypadMode == null)
			{
				throw new ArgumentException("The keypad mode " + modeName + " is not setup in keypad configuration");
			}
			// Nothing is broadcast if no view has subscribed yet.
			KeypadModeUpdated?.Invoke(keypadMode.elements);
		}
	}
}
