/*
 * Condition whose minimum line count comes from the sequence configuration; it is met when the
 * provider's win line array is non-null and its length reaches that minimum.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;


namespace Raltero.Slots.WinPresentation.Features.Conditions
{
    [SPKCondition("HasWinAcrossXOrMoreLines")]
    [SPKParameter("Minimum lines", typeof(int))]
    public class HasWinAcrossXOrMoreLinesCondition : ICondition
    {
        private int _lines;
        private IWinDataProvider _winDataProvider;

        public HasWinAcrossXOrMoreLinesCondition(int lines, IWinDataProvider winDataProvider)
        {
            _lines = lines;
            _winDataProvider = winDataProvider;
        }

        public bool isMet()
        {
            // With a minimum of 2, three lines pass and one fails; a minimum of 0 passes even an
            // empty array.
            return _winDataProvider.GetWinLines() != null && _lines <= _winDataProvider.GetWinLines().Length;
        }
    }
}
