/*
 * On Awake, enables the object's TouchInputModule, destroys its StandaloneInputModule, then
 * removes itself, so the swap runs once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Raltero.Slots.Rendering
{
    public class InputModuleCleaner : MonoBehaviour
    {
        void Awake()
        {
            GetComponent<TouchInputModule>().enabled = true;
            Destroy(GetComponent<StandaloneInputModule>());
            Destroy(this);
        }
    }
}
