/*
 * Resolves a keypad element by ID and applies enable, disable, hide or a state value to it. On
 * first use it finds a GlobalKeypadView in the scene, asks it for the element and caches the
 * result. If no view or matching element exists, each action returns without effect, and the next
 * call retries the lookup.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.Keypad
{
    public class KeyPadElementControllerExecutor
    {
        private readonly KeypadElementID _elementId;
        private BaseKeypadElement _element;

        public KeyPadElementControllerExecutor(KeypadElementID elementId)

        {
            _elementId = elementId;
        }

        /// <summary>
        /// The check uses Unity's overloaded null test, so a cached element that has since been
        /// destroyed counts as missing and is looked up again.
        /// </summary>
        private void GetElement()
        {
            if (_element != null) return;
            var keypad = UnityEngine.Object.FindObjectOfType<GlobalKeypadView>();
            if (keypad)
            {
                _element = keypad.GetElement(_elementId);
            }
        }

        public void Disable()
        {
            GetElement();
            if (!_element) return;
            _element.Disable();
        }

        /// <summary>
        /// Shows before enabling, as GlobalKeypadView does for ENABLED, so a hidden element becomes
        /// visible.
        /// </summary>
        public void Enable()
        {
            GetElement();
            if (!_element) return;
            _element.Show();
            _element.Enable();
        }

        public void Hide()
        {
            GetElement();
            if (!_element) return;
            _element.Hide();
        }

        /// <summary>
        /// A value outside the three states throws ArgumentOutOfRangeException here, whereas the
        /// view ignores it.
        /// </summary>
        public void SetState(KeypadElementState state)
        {
            switch (state)
            {
                case KeypadElementState.ENABLED:
                    Enable();
                    break;
                case KeypadElementState.DISABLED:
                    Disable();
                    break;
                case KeypadElementState.HIDDEN:
                    Hide();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("state", state, null);
            }
        }
    }
}
