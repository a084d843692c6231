/*
 * Returns parsed prize envelope amounts as longs, along with multi pointer data and double spin
 * data.
 */
using System.Collections.Generic;

namespace Games.ScriptsOnly.Scripts.Services.Providers
{
    public interface IWofVegasGameSpecificValuesParser
    {
        List<long> GetPrizeEnvelopes();

        MultiPointer GetMultiPointer();

        DoubleSpin GetDoubleSpin();
    }
}
