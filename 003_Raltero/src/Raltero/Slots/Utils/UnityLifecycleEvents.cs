/*
 * Raises UnityEvents set in the inspector when Unity enables or disables this component, so scene
 * wiring can react without code.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Raltero.Slots.Utils
{
    public class UnityLifecycleEvents : MonoBehaviour
    {
        [SerializeField]
        UnityEvent onEnable;
        [SerializeField]
        UnityEvent onDisable;

        public void OnEnable()
        {
            onEnable.Invoke();
        }

        void OnDisable()
        {
            onDisable.Invoke();
        }
    }
}
