/*
 * Component front for one keypad element that exposes enable, disable, hide and set-state as
 * public methods. Each call forwards to a KeyPadElementControllerExecutor created on first use.
 */
using UnityEngine;

namespace Raltero.Slots.Keypad
{
    public class KeyPadElementController : MonoBehaviour
    {
        [SerializeField] private KeypadElementID _elementId;

        private KeyPadElementControllerExecutor _executor;

        /// <summary>
        /// Built lazily from the serialized ID, so changing _elementId afterwards does not affect
        /// an executor that already exists.
        /// </summary>
        private KeyPadElementControllerExecutor Executor
        {
            get
            {
                return _executor ?? (_executor = new KeyPadElementControllerExecutor(_elementId));
            }
        }

        public void Disable()
        {
            Executor.Disable();
        }

        public void Enable()
        {
            Executor.Enable();
        }

        public void Hide()
        {
            Executor.Hide();
        }

        public void SetState(KeypadElementState state)
        {
            Executor.SetState(state);
        }
    }
}
