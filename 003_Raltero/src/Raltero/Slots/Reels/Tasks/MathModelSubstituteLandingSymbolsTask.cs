/*
 * Rewrites the reels model's symbol strips so that symbols about to land are replaced according to
 * a substitution list such as "W=WW,X=XX". The constructor parses the list into a dictionary.
 * Execute scans each reel of the current spin's grid and, for every symbol with a substitute, maps
 * its grid position back to an index on the model's reel strip and replaces it there. Only the
 * model is written; the spin grid itself is left unchanged.
 */
using System.Collections.Generic;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;


namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("MathModelSubstituteLandingSymbols",
        Description = "\"W=WW,X=XX\" will replace all \"W\" with \"WW\" and \"X\" with \"XX\" for the symbols that will land")]
    [SPKParameter("ReelStop Offset", typeof(int), Index = 0)]
    [SPKParameter("Substitions", typeof(string), Index = 1)]
    public class MathModelSubstituteLandingSymbolsTask : AbstractTask
    {
        private readonly int _reelStopOffset;
        private readonly IReelsModel _reelsModel;
        private readonly ISpinDataProvider _spinDataProvider;
        private readonly Dictionary<string, string> _substitutes;


        public MathModelSubstituteLandingSymbolsTask(int reelStopOffset, string substitutions,
            IReelsModel reelsModel,
            ISpinDataProvider spinDataProvider)
        {
            _reelsModel = reelsModel;
            _reelStopOffset = reelStopOffset;
            _spinDataProvider = spinDataProvider;
            _substitutes = new Dictionary<string, string>();

            // A null or empty list leaves the dictionary empty, so Execute changes nothing.
            if (string.IsNullOrEmpty(substitutions))
            {
                return;
            }

            foreach (string pair in substitutions.Split(','))
            {
                // Each pair must contain '='. A pair without one makes split[1] throw, and a
                // repeated key makes Add throw, so both fail at construction. Whitespace is not
                // trimmed.
                string[] split = pair.Split('=');

                _substitutes.Add(split[0], split[1]);
            }
        }

        public override void Execute()
        {
            int[] reelStops = _spinDataProvider.GetReelStops();

            List<List<string>> grid = _spinDataProvider.GetReelGridSymbols();

            for (int reelIndex = 0; reelIndex < _reelsModel.GetNumberOfReels(); reelIndex++)
            {
                List<string> reel = grid[reelIndex];

                int numberOfSymbolsOnReel = _reelsModel.GetNumberOfSymbolsOnReel(reelIndex);

                for (int symbolOrderOnReel = 0; symbolOrderOnReel < reel.Count; symbolOrderOnReel++)
                {
                    string symbol = reel[symbolOrderOnReel];
                    if (_substitutes.ContainsKey(symbol))
                    {
                        // The strip index is the reel stop plus the row plus the offset, wrapped
                        // by the reel length. For example, stop 18, row 2, offset 0 and 20 symbols
                        // give (18+2+0)%20 = 0. In C#, % keeps the sign of the left side, so a
                        // negative offset can leave a negative value, which the loop below brings
                        // into range: stop 0, row 0, offset -3 and length 20 give -3, then 17.
                        int symbolModelIndex = (reelStops[reelIndex] + symbolOrderOnReel + _reelStopOffset) %
                                               numberOfSymbolsOnReel;
                        while (symbolModelIndex < 0)
                        {
                            symbolModelIndex += numberOfSymbolsOnReel;
                        }

                        _reelsModel.ReplaceSymbolInReel(reelIndex, symbolModelIndex, _substitutes[symbol]);
                    }
                }
            }

            Complete();
        }
    }
}
