/*
 * Copies the text of each SetWinBoxLabelSignal into both the base-game and free-spins win box
 * labels, subscribing when Zenject injects the signal bus and unsubscribing on destroy.
 */
using TMPro;
using UnityEngine;
using Zenject;

namespace WildSavanna
{
    public class WinBoxController : MonoBehaviour
    {
        [SerializeField] private TMP_Text _winBoxLabel;
        [SerializeField] private TMP_Text _freespinsWinBoxLabel;

        private SignalBus _signalBus;

        [Inject]
        private void Init(SignalBus signalBus)
        {
            _signalBus = signalBus;
            _signalBus.Subscribe<SetWinBoxLabelSignal>(SetLabelText);
        }

        private void SetLabelText(SetWinBoxLabelSignal labelSignal)
        {
            _winBoxLabel.text = labelSignal.labelText;
            _freespinsWinBoxLabel.text = labelSignal.labelText;
        }

        private void OnDestroy()
        {
            _signalBus.Unsubscribe<SetWinBoxLabelSignal>(SetLabelText);
        }
    }
}
