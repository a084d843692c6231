/*
 * Turns a string-keyed object map into a GameSessionVO.
 */
using Raltero.Slots.Services.SpinService.Data;
using System.Collections.Generic;

namespace Raltero.Slots.Services.SpinService.Parsers{
    public interface ISpinResultParser {
        GameSessionVO Parse(Dictionary<string, object> data );
    }
}
