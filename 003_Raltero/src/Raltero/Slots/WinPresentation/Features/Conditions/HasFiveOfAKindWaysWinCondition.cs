/*
 * Reports whether any current win line spans every reel, using the reel count bound under the
 * NumberOfReels id. isMet walks the provider's win lines and returns true at the first that passes
 * WinLineContainsSymbolOnAllReels; an empty list gives false.
 */
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.Conditions
{
    /// <summary>
    ///     HasFiveOfAKindWaysWinCondition
    /// </summary>
    [SPKCondition("HasFiveOfAKindWaysWin")]
    public class HasFiveOfAKindWaysWinCondition : ICondition
    {
        private IWinDataProvider _winDataProvider;
        private int _numberOfReels;

        [Inject]
        public void Init(IWinDataProvider winDataProvider, [Inject(Id = "NumberOfReels")] int numberOfReels)
        {
            _winDataProvider = winDataProvider;
            _numberOfReels = numberOfReels;
        }

        public bool isMet()
        {
            foreach (WinLineVO winLine in _winDataProvider.GetWinLines())
            {
                if (WinLineContainsSymbolOnAllReels(winLine))
                {
                    return true;
                }
            }

            return false;
        }

        private bool WinLineContainsSymbolOnAllReels(WinLineVO winLine)
        {
            // Quick rejection before any coordinates are scanned; with 5 reels, a line whose
            // WinsInARow is 4 fails here.
            if (winLine.WinsInARow < _numberOfReels)
            {
                return false;
            }

            for (int reel = 0; reel < _numberOfReels; reel++)
            {
                // Local copy of the loop variable, captured by the lambda below.
                int reelIndex = reel;
                // Coordinate x is treated as the reel index; e.g. with 5 reels, x values 0, 1, 2
                // and 3 with no 4 fail at reel 4.
                bool hasSymbolOnReel = winLine.WinCoordinates.Any((Vector2 coordinate) => (int)coordinate.x == reelIndex);
                if (!hasSymbolOnReel)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
