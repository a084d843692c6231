/*
 * Serialized selector settings: the animator integer parameter's name, the value that resets it,
 * and the list of count-to-value pairings that FreespinsSelectorModel turns into a lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Freespins.Selector.Stepper.Data
{
    [Serializable]
    public class FreespinsSelectorConfigurationVO
    {
        [SerializeField]
        private string selectionParameterName;
        public string SelectionParameterName => selectionParameterName;
        
        [SerializeField]
        private int selectionParameterResetValue;
        public int SelectionParameterResetValue => selectionParameterResetValue;

        [SerializeField]
        private List<FreespinsSelectorConfigurationEntry> selections;
        public List<FreespinsSelectorConfigurationEntry> Selections => selections;
    }
}
