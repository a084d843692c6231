/*
 * Serializes the reels model's grid set into one string, joining symbols with commas and reels
 * with semicolons. It stores the result under the configured global value id so that
 * RestoreReelsStateFromString can read it back.
 */
using System.ComponentModel;
using System.Text;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.GlobalValues;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("SaveReelsStateToString",
        Description =
            "Saves reels state in the specified global string value." +
            "This state can be later restores with another task.")]
    [SPKParameter("Storage value ID", typeof(string), Index = 0)]
    public class SaveReelsStateToStringTask : AbstractTask
    {
        /// <summary>
        /// These separators must match the ones RestoreReelsStateFromString splits on.
        /// </summary>
        public const char symbolDelimeter = ',';
        public const char reelDelimeter = ';';

        private string storageValueID;
        private IReelsModel reelsModel;
        private IGlobalValuesWriter writer;

        public SaveReelsStateToStringTask(string storageValueID, IReelsModel reelsModel, IGlobalValuesWriter writer)
        {
            this.storageValueID = storageValueID;
            this.reelsModel = reelsModel;
            this.writer = writer;
        }

        public override void Execute()
        {
            var reels = new StringBuilder();
            var reelSymbolsProviders = reelsModel.GetReelGridSet();

            for (var reelIndex = 0; reelIndex < reelSymbolsProviders.Length; reelIndex++)
            {
                var reel = reelSymbolsProviders[reelIndex];
                // This is the index of the last symbol. A comma follows every symbol except this
                // one, so no trailing comma is written. For an empty reel the value is -1 and
                // nothing is appended.
                var symbolCountLimit = reel.symbols.Length - 1;
                for (var symbolIndex = 0; symbolIndex < reel.symbols.Length; symbolIndex++)
                {
                    var symbol = reel.symbols[symbolIndex];
                    reels.Append(symbol);

                    if (symbolIndex < symbolCountLimit)
                    {
                        reels.Append(symbolDelimeter);
                    }
                }

                // Reels are joined the same way: two reels [A,B] and [C] give "A,B;C", with no
                // trailing semicolon.
                if (reelIndex < reelSymbolsProviders.Length - 1)
                {
                    reels.Append(reelDelimeter);
                }
            }

            var reelString = reels.ToString();
            writer.SetString(storageValueID, reelString);
            Complete();
        }
    }
}
