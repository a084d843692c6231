/*
 * Pairs the object shown in the base game with the one shown in free spins, so
 * KeypadModeSelectorView can toggle each pair together.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.Keypad
{
    [Serializable]
    public class KeypadElementModeSwitcher
    {
        [SerializeField] private GameObject baseGameObject;
        
        [SerializeField] private GameObject freeSpinsObject;
        
        public GameObject BaseGameObject => baseGameObject;
        
        public GameObject FreeSpinsObject => freeSpinsObject;
    }
}
