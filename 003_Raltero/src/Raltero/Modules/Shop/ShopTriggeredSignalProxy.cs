/*
 * Reports a shop trigger click on the SignalBus, tagged with the trigger name set in the
 * inspector. Zenject supplies the bus through Init.
 */
using Raltero.Modules.Analytics;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Shop
{
    public class ShopTriggeredSignalProxy : MonoBehaviour
    {
        [SerializeField]
        private string _trigger;

        private SignalBus _bus;

        [Inject]
        private void Init(SignalBus bus)
        {
            _bus = bus;
        }

        public void OnShopTriggerClicked()
        {
            _bus.Fire(new ShopTriggeredSignal { Trigger = _trigger });
        }
    }
}
