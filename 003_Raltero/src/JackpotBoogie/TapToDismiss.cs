/*
 * Deactivates its own GameObject when pressed, hiding it until something reactivates it.
 */
using UnityEngine;

namespace JackpotBoogie
{
    public class TapToDismiss : MonoBehaviour
    {
        public void OnPress()
        {
            gameObject.SetActive(false);
        }
    }
}
