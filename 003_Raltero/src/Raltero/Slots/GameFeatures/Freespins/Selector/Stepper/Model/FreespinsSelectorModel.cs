/*
 * Turns the selector configuration into a lookup from free-spins count to animator value, and
 * exposes the parameter name and reset value alongside it.
 */
using System.Collections.Generic;
using Raltero.Slots.GameFeatures.Freespins.Selector.Stepper.Data;

namespace Raltero.Slots.GameFeatures.Freespins.Selector.Stepper.Model
{
    public class FreespinsSelectorModel : IFreespinsSelectorModel
    {
        private string _selectionParameterName;
        public string SelectionParameterName => _selectionParameterName;

        private int _selectionParameterResetValue;
        public int SelectionParameterResetValue => _selectionParameterResetValue;

        private Dictionary<int, int> _freespinsSelections = new Dictionary<int, int>();
        
        public FreespinsSelectorModel(FreespinsSelectorConfigurationVO freespinsSelectorConfigurationVo)
        {
            _selectionParameterName = freespinsSelectorConfigurationVo.SelectionParameterName;
            _selectionParameterResetValue = freespinsSelectorConfigurationVo.SelectionParameterResetValue;
            foreach (FreespinsSelectorConfigurationEntry entry in freespinsSelectorConfigurationVo.Selections)
            {
                // Indexer assignment means a repeated count keeps the last entry's value instead
                // of throwing.
                _freespinsSelections[entry.NumberOfFreespins] = entry.AnimatorParameterValue;
            }
        }

        public int GetAnimatorValue(int freepsins)
        {
            // Throws KeyNotFoundException for a count that has no configured entry.
            return _freespinsSelections[freepsins];
        }
    }
}
