/*
 * On press-down, hides the help screen, plays a click and broadcasts the PauseOut state change.
 */
using UnityEngine;

public class HelpExit : MonoBehaviour {

    [SerializeField]
    private GameObject helpScreen;

    void OnPress(bool isPressed)
    {
        if (!isPressed)
            return;

        helpScreen.SetActive(false);
        EventManager.TriggerEvent("PlaySound", "click");
        EventManager.TriggerEvent("StateChanged", "PauseOut");
    }

}
