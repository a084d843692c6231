/*
 * Sets the HUD screen id and lobby button text from inspector fields when the component starts;
 * nothing happens if the controller is null.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Hud
{
    public class SetHudScreenOnStart : MonoBehaviour
    {
        [SerializeField]
        string _screen;
        [SerializeField]
        string _lobbyButtonText;
        [Inject]
        IHudController _hudController;

        private void Start()
        {
            _hudController?.SetScreen(_screen, _lobbyButtonText);
        }
    }
}
