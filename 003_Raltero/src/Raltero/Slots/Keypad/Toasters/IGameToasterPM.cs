/*
 * Raises events for the game toaster: total win and free games win as long amounts, bonus round
 * start and end, game over, clear, show and hide.
 */
namespace Raltero.Slots.Keypad.Toasters {
    using System;

    public interface IGameToasterPM {
        event Action<long> OnDisplayGameTotalWin;

        event Action OnDisplayBonusRound;

        event Action OnDisplayGameOver;

        event Action OnClear;

        event Action ShowRequested;

        event Action HideRequested;

        event Action<long> OnDisplayFreeGamesWin;

        event Action OnDisplayBonusRoundEnded;
    }
}
