/*
 * Shows a win for a tier from a starting amount to a total amount, with an outro delay and
 * completion callback; OnWinAmountUpdate reports amounts, Skip takes a skip behaviour, and
 * IsShowingWin reports progress.
 */
using Raltero.Slots.WinSequence.Skip;
using System;
namespace Raltero.Slots.WinTiersSystem {
    public interface IWinTiersPresentation
    {
        event Action<long> OnWinAmountUpdate;
        bool IsShowingWin { get; }
        void ShowWin( WinTiers tier, long startingWinAmount, long totalWinAmount, float outroTimeDelay, Action onCompleteCallback );
        void Skip( SkipWinSequenceBehaviour skipWinSequenceBehaviour );
    }
}
