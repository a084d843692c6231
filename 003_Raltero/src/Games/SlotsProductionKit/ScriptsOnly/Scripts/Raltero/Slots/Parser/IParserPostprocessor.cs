/*
 * Post-processing step that is handed a parsed string-to-object dictionary.
 */
using System.Collections.Generic;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Parser
{
    public interface IParserPostprocessor
    {
        void Parse(Dictionary<string, object> data);
    }
}
