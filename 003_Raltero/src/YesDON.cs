/*
 * On press-down while the state is DONPopup, plays a click, moves the state to DONDeal and hides
 * the popup; otherwise presses are ignored.
 */
using UnityEngine;

public class YesDON : MonoBehaviour {

    [SerializeField]
    private GameObject donPopup;

	void OnPress(bool isPressed)
    {
        if (!isPressed)
            return;

        if(CardsStatesController.CurrentState == "DONPopup")
        {
            EventManager.TriggerEvent("PlaySound", "click");
            EventManager.TriggerEvent("StateChanged", "DONDeal");
            donPopup.SetActive(false);
        }
    }
}
