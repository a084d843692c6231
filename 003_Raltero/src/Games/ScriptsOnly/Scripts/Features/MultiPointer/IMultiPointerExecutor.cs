/*
 * Starts a multi-pointer pick with a count, an index, a payout and a wheel value count. It can
 * rotate or reset the picker and raises OnPickerComplete.
 */
using System;

namespace Games.ScriptsOnly.Scripts.Features.MultiPointer
{
    public interface IMultiPointerExecutor
    {
        event Action OnPickerComplete;
        void Start(int count, int index, long payout, int wheelValuesCount);
        void ResetPicker();
        void RotateWheel();
    }
}
