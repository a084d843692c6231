/*
 * Reports whether a full-length win line exists for a symbol other than the configured one. isMet
 * scans the current win lines and succeeds on the first one whose WinsInARow reaches the reel
 * count and whose SymbolID differs from excludeSymbol.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.RocknReel.Conditions
{
    

    [SPKCondition("RocknReel.HasFiveOfAKindWin", isLocalCondition: false,
        Description = "Works as a regular HasFiveOfAKindWin condition but excludes certain symbol.")]
    [SPKParameter("excludeSymbol", typeof(string), Index = 0)]
    
    public class HasFiveOfAKindWinCondition : ICondition
    {
        private string excludeSymbol;
        private readonly IWinDataProvider winDataProvider;
        private readonly IReelsModel reelsModel;

        public HasFiveOfAKindWinCondition(string excludeSymbol, IReelsModel reelsModel, IWinDataProvider winDataProvider)
        {
            this.excludeSymbol = excludeSymbol;
            this.reelsModel = reelsModel;
            this.winDataProvider = winDataProvider;
        }
        
        /// <summary>
        /// The threshold is the reel count, read on each call. On 5 reels, a line of 5 'A' symbols
        /// meets it unless excludeSymbol is 'A'. With no win lines the result is false.
        /// </summary>
        public bool isMet()
        {
            var result = false;
            var reelsCount =  reelsModel.GetNumberOfReels();
            foreach (var line in winDataProvider.GetWinLines())
            {
                if (line.WinsInARow >= reelsCount && line.SymbolID != excludeSymbol)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }
    }
}
