/*
 * Pairs one keypad element ID with the state a mode gives it; this constructor sets only the ID,
 * leaving State at its default.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.Keypad
{
    [Serializable]
    public class KeypadElementStateVO
    {
        [SerializeField]
        public KeypadElementID ElementId;
        [SerializeField]
        public KeypadElementState State;
        
        public KeypadElementStateVO(KeypadElementID keypadElementId)
        {
            this.ElementId = keypadElementId;
        }
    }
}
