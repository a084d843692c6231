/*
 * Converts raw game-specific values of the current spin into typed objects, looking each one up
 * under the enum member's name. Nothing is cached, and every call reads CurrentSpinResult again.
 */
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Parsers;


namespace Games.ScriptsOnly.Scripts.Services.Providers
{
    public class WofVegasGameSpecificValuesParser : IWofVegasGameSpecificValuesParser
    {
        private ISpinDataProvider _spinDataProvider;

        public WofVegasGameSpecificValuesParser(ISpinDataProvider spinDataProvider)
        {
            _spinDataProvider = spinDataProvider;
        }

        public List<long> GetPrizeEnvelopes()
        {
            // Each element is unboxed with a (long) cast, which succeeds only when the stored
            // object is a boxed long. A boxed int would throw InvalidCastException.
            var rawList = _spinDataProvider.CurrentSpinResult.GameSpecificValues[WofVegasValues.PRIZE_ENVELOPES.ToString()] as List<object>;
            return rawList.Select(x => (long) x).ToList();
        }

        public MultiPointer GetMultiPointer()
        {
            // Dictionary keys "payout", "count" and "index" fill the same-named fields of
            // MultiPointer.
            Dictionary<string, object> parsedGameSpecificObject = _spinDataProvider.CurrentSpinResult.GameSpecificValues[WofVegasValues.MULTI_POINTER.ToString()] as Dictionary<string, object>;
            
            return new MultiPointer()
            {
                payout = ParserTypes.Basic<long>( parsedGameSpecificObject,"payout"),
                count = ParserTypes.Basic<int>( parsedGameSpecificObject,"count"),
                index = ParserTypes.Basic<int>( parsedGameSpecificObject,"index")
            };
        }

        public DoubleSpin GetDoubleSpin()
        {
            // Each DoubleSpin field is read from the dictionary key with the same name. The payout
            // value is what SessionWinDataWofVegasHelper subtracts from the session win.
            Dictionary<string, object> parsedGameSpecificObject = _spinDataProvider.CurrentSpinResult.GameSpecificValues[WofVegasValues.DOUBLE_SPIN.ToString()] as Dictionary<string, object>;
            
            return new DoubleSpin(){
                payout = ParserTypes.Basic<long>( parsedGameSpecificObject,"payout"),
                multiplierIndex = ParserTypes.Basic<int>(parsedGameSpecificObject, "multiplierIndex"),
                multiplierValue = ParserTypes.Basic<long>( parsedGameSpecificObject,"multiplierValue"), 
                prizeIndex = ParserTypes.Basic<int>( parsedGameSpecificObject,"prizeIndex"),
                prizeValue = ParserTypes.Basic<long>(parsedGameSpecificObject, "prizeValue")};
        }
    }
}
