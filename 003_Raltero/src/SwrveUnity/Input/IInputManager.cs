/*
 * Wraps mouse button up and down queries by button id, and the pointer position as a Vector3.
 */
using UnityEngine;

namespace SwrveUnity.Input
{
    public interface IInputManager
    {
        bool GetMouseButtonUp(int buttonId);                // mouse click
        bool GetMouseButtonDown(int buttonId);              // mouse click
        Vector3 GetMousePosition();
    }
}
