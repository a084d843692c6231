/*
 * Exposes its view and starts with a free-spin count and a completion callback.
 */
using System;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    public interface IFSCherryPickerPresenter
    {
        FSCherryPickerView View { get; }

        void Start(int noOfFreeSpin, Action onCompelete);
    }
}
