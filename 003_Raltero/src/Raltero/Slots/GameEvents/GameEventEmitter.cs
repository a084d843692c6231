/*
 * Each call to Execute fires a GameEventMessage carrying the inspector-set event ID on the
 * injected signal bus.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameEvents
{
    public class GameEventEmitter : MonoBehaviour
    {
        SignalBus signalBus;
    
        [SerializeField]
        private string eventID;

        [Inject]
        public void InitDependencies(SignalBus signalBus)
        {
            this.signalBus = signalBus;
        }

        public void Execute()
        {
            signalBus.Fire(new GameEventMessage(eventID));
        }
    }
}
