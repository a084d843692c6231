/*
 * Sequence task configured with one text parameter; it broadcasts that text on the Zenject signal
 * bus as a SetWinBoxLabelSignal and then completes at once.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Logging;
using TMPro;
using UnityEngine;
using Zenject;

namespace WildSavanna
{
    /// <summary>
    /// This task sets the Winbox label to a specific string.
    /// </summary>
    [SPKTask("SetWinBoxLabel")]
    [SPKParameter("Winbox label text", typeof(string), Index = 0)]
    public class SetWinBoxLabel : AbstractTask
    {
        private readonly string _labelText;
        private readonly SignalBus _signalBus;

        public SetWinBoxLabel(string labelText, SignalBus signalBus)
        {
            _labelText = labelText;
            _signalBus = signalBus;
        }   

        public override void Execute()
        {
            // Fire delivers the signal to current subscribers, and the task does not wait for any
            // handler before completing.
            _signalBus.Fire(new SetWinBoxLabelSignal(_labelText));
            Complete();
        }
    }
}
