/*
 * Starts a win presentation for a long amount with a completion callback, and can activate its
 * panel.
 */
using System;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    public interface IMMWinPresneter
    {
        MMWinPresentaionView View { get; }

        void Start(long winAmount, Action onCompleteCallback);

        void ActivatePanel();
    }
}
