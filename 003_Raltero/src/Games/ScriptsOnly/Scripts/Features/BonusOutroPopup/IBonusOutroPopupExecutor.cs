/*
 * Setters for the values of four bonus features: sticky wilds, multi pointer, double spin and
 * envelopes. ShowBigMoney takes a callback to run on completion.
 */
using System;

namespace Games.ScriptsOnly.Scripts.Features.BonusOutroPopup
{
    public interface IBonusOutroPopupExecutor
    {
        void SetStickyWildsValues(long totalWin);
        void SetMultiPointerValues(long wheelValue, long bet, long payout);
        void SetDoubleSpinValues(long wheelsValue, long bet, long payout);
        void SetEnvelopesValues(long totalValue, int priceTierIndex, int priceImageIndex);

        void ShowBigMoney(Action complete);
    }
}
