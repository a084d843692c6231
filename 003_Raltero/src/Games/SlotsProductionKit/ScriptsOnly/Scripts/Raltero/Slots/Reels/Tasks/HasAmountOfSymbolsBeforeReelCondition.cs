/*
 * Condition that counts how often a symbol appears in the columns before a given reel, and holds
 * only when that count equals Amount exactly. With Reel 2, columns [A,S,B] and [S,S,C], and symbol
 * S, the count is 3.
 */
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Reels.Tasks {
    [SPKCondition("HasAmountOfSymbolsBeforReel",false,Description = "Will met if there is a specified amount of symbols of a type before a particular reel.")]
    [SPKParameter("Reel", typeof(int),Index = 0)]
    [SPKParameter("Amount", typeof(int),Index = 1)]
    [SPKParameter("Symbol", typeof(string),Index = 2)]

    public class HasAmountOfSymbolsBeforeReelCondition : ICondition {
        private int _reel;
        private int _amount;
        private string _symbol;
        private ISpinDataProvider _spinDataProvider;

        public HasAmountOfSymbolsBeforeReelCondition(int reel, int amount, string symbol, ISpinDataProvider spinDataProvider){
            _reel = reel;
            _amount = amount;
            _symbol = symbol;
            _spinDataProvider = spinDataProvider;
        }

        public bool isMet(){
            // GetRange(0, _reel) keeps columns 0 to _reel-1. Reel 0 gives an empty list, and
            // Aggregate without a seed then throws InvalidOperationException. A Reel larger than
            // the number of columns makes GetRange throw ArgumentException.
            return ((_spinDataProvider.GetReelGridSymbols().GetRange(0, _reel).Select
                     (x =>
                          x.Count
                          ( CheckSymbolBeforeReel
                          )).Aggregate((x,
                                        y
                                       ) => x + y) == _amount)
                );
            }

        private bool CheckSymbolBeforeReel( string y){
            return y == _symbol;
        }
    }
}
