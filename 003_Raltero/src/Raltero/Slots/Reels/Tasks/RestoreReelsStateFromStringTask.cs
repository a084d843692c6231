/*
 * Rebuilds reel symbols from a global string value laid out the way SaveReelsStateToString writes
 * it, with semicolons separating reels and commas separating the symbols within a reel.
 */
using System.ComponentModel;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.GlobalValues;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Providers;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("RestoreReelsStateFromString",
        Description =
            "Restores state of the reels model form the specified string value." +
            "The reels state must be saved to that value wiith the task 'SaveReelsStateToString'.")]
    [SPKParameter("Storage value ID", typeof(string), Index = 0)]
    public class RestoreReelsStateFromStringTask : AbstractTask
    {
        private string storageValueID;
        private IGlobalValuesReader reader;
        private IReelsModel reelsModel;

        public RestoreReelsStateFromStringTask(string storageValueID, IGlobalValuesReader reader, IReelsModel reelsModel)
        {
            this.storageValueID = storageValueID;
            this.reader = reader;
            this.reelsModel = reelsModel;
        }

        public override void Execute()
        {
            var symbolString = reader.GetString(storageValueID);
            // The number of reels and symbols written comes from the stored string, not from the
            // model. Example: "A,B;C" sets reel 0 position 0 to A, reel 0 position 1 to B and reel
            // 1 position 0 to C.
            var reelSymbols = symbolString.Split(';');
            for (var reelIndex = 0; reelIndex < reelSymbols.Length; reelIndex++)
            {
                // Symbol ids must not contain ',' or ';', because those characters are read only
                // as separators.
                var currentSymbols = reelSymbols[reelIndex].Split(',');
                for (var symbolIndex = 0; symbolIndex < currentSymbols.Length; symbolIndex++)
                {
                    var symbol = currentSymbols[symbolIndex];
                    reelsModel.ReplaceSymbolInReel(reelIndex, symbolIndex, symbol);
                }
            }

            Complete();
        }
    }
}
