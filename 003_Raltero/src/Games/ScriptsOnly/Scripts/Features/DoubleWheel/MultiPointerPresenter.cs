/*
 * Links the multi-pointer tasks to MultiPointerView. Start copies the current OnPickerComplete
 * handlers into the view before setting values, so handlers added after Start never reach the
 * view; ResetPicker and RotateWheel forward directly.
 */
using System;
using Games.ScriptsOnly.Scripts.Features.MultiPointer;

namespace Games.ScriptsOnly.Scripts.Features.DoubleWheel
{
    public class MultiPointerPresenter : IMultiPointerPresenter, IMultiPointerExecutor
    {
        public MultiPointerView View { get; set; }
        public event Action OnPickerComplete;

        public void Start(int count, int index, long payout, int wheelValuesCount)
        {
            View.OnPickerComplete = OnPickerComplete;
            View.SetValues(count, index, wheelValuesCount);
        }

        public void ResetPicker()
        {
           View.ResetEnvelopes();
        }

        public void RotateWheel()
        {
            View.RotateWheel();
        }
    }
}
