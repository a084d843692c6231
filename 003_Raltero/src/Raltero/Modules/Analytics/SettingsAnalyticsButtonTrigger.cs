/*
 * A scene component that fires a settings-button analytic signal using strings set in the
 * inspector.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Analytics
{
    public class SettingsAnalyticsButtonTrigger : MonoBehaviour
    {
        [Inject] private SignalBus _bus;

        [SerializeField] private string _analyticUiElement;
        [SerializeField] private string _analyticTrigger;

        /// <summary>
        /// Each call fires a new signal carrying the two serialized strings, even if they were left
        /// empty in the inspector.
        /// </summary>
        public void ButtonClicked()
        {
            _bus.Fire(new SettingsButtonClickedSignal
            {
                ButtonID = _analyticUiElement,
                Trigger = _analyticTrigger
            });
        }
    }
}
