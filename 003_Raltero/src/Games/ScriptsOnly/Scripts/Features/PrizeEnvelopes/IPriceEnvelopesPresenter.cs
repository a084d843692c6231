/*
 * Initialize takes prize entries, the current total bet and a completion callback. Prizes are then
 * drawn one at a time through GetNextPrize, and twins and combination results are reported back.
 */
using System;
using System.Collections.Generic;

namespace Games.ScriptsOnly.Scripts.Features.PrizeEnvelopes
{
    public interface IPriceEnvelopesPresenter
    {
        event Action CombinationFound;
        event Action<int> OnInitialize;

        void Initialize(List<EnvelopePrizeEntry> entries, int betModelCurrentTotalBet, Action complete);
        EnvelopePrizeEntry GetNextPrize();
        void NotifyTwinsCompleted();
        void NotifyCombinationFound();
    }
}
