/*
 * One configured pairing of a free-spins count with the animator parameter value that selects it,
 * serialized for the inspector.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Freespins.Selector.Stepper.Data
{
    [Serializable]
    public class FreespinsSelectorConfigurationEntry
    {
        [SerializeField]
        private int numberOfFreespins;
        public int NumberOfFreespins => numberOfFreespins;
        
        [SerializeField]
        private int animatorParameterValue;
        public int AnimatorParameterValue => animatorParameterValue;
        
    }
}
