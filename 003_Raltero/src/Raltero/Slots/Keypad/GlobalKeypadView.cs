/*
 * Holds the scene's keypad elements and applies keypad modes to them. Zenject calls Init with the
 * presenter, which subscribes to mode updates. Each update looks up every listed element's entry
 * and enables, disables or hides it, and OnDestroy unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Keypad
{
	public class GlobalKeypadView : MonoBehaviour
	{
		public List<BaseKeypadElement> KeypadElements = new List<BaseKeypadElement>();
		private IGlobalKeypadPM _pm;

		[Inject]
		public void Init(IGlobalKeypadPM pm)
		{
			_pm = pm;
			_pm.KeypadModeUpdated += OnKeypadModeUpdated;
		}

		private void OnKeypadModeUpdated(List<KeypadElementStateVO> stateVos)
		{
			foreach (var keypadElement in KeypadElements)
			{
				SetElementState(keypadElement, stateVos);
			}
		}

		private void SetElementState(BaseKeypadElement element, List<KeypadElementStateVO> stateVos)
		{
			if(element == null)
			{
				return;
			}
			// If the mode has no entry for this element, Find returns null and the element is
			// left as it is.
			var stateVo = stateVos.Find(x => x.ElementId == element.ID);
			// DISABLED does not call Show, so an element hidden earlier stays hidden while
			// disabled; only ENABLED makes it visible again.
			switch (stateVo?.State)
			{
				case KeypadElementState.DISABLED:
					element.Disable();
					break;
				case KeypadElementState.ENABLED:
					element.Show();
					element.Enable();
					break;
				case KeypadElementState.HIDDEN:
					element.Hide();
					break;
			}
		}

		public BaseKeypadElement GetElement(KeypadElementID id)
		{
			return KeypadElements.Find(x => x.ID == id);
		}
		
		private void OnDestroy()
		{
			_pm.KeypadModeUpdated -= OnKeypadModeUpdated;
		}
	}
}
