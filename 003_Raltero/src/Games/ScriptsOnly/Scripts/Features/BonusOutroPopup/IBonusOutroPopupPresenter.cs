/*
 * Holds the popup view, raises OnShowBigMoney with a long amount, and is told when that display
 * finishes.
 */
using System;

namespace Games.ScriptsOnly.Scripts.Features.BonusOutroPopup
{
    public interface IBonusOutroPopupPresenter
    {
        BonusOutroPopupView View { get; set; }

        event Action<long> OnShowBigMoney;

        void NotifyBigMoneyFinished();
    }
}
