/*
 * Raises the ways toaster's display events: game ways, win ways, win line count, single win lines
 * and paylines, way win pays, scatter bucks, bonus round, select, retrigger and end, and free
 * games win. It also raises show, hide and clear requests.
 */
namespace Raltero.Slots.Keypad.Toasters {
    using System;

    public interface IWaysToasterPM {
        event Action<int, int> OnDisplayGameWays;

        event Action<int> OnDisplayWinWays;

        event Action<int> OnDisplayWinLineCount;

        event Action<long, int> OnDisplayWinline;
        
        event Action<int, float, long> OnShowPayline;
        
        event Action<long, int> OnShowWayWinPays;
        
        event Action<long, float> OnShowScatterBucks;

        event Action OnDisplayBonusRound;

        event Action OnDisplayBonusSelect;

        event Action OnDisplayBonusRetrigger;

        event Action OnDisplayBonusRoundEnded;
        
        event Action<long> OnDisplayFreeGamesWin;

        event Action ShowToasterRequested;
        event Action HideToasterRequested;

        event Action OnClear;
    }
}
