/*
 * On press-down while the state is DONPopup, declines through ClassicPoker, returns to BetPhase,
 * plays a click and hides the popup; presses in any other state do nothing.
 */
using UnityEngine;

public class NoThanks : MonoBehaviour {

    [SerializeField]
    private GameObject donPopup;
    [SerializeField]
    private ClassicPoker classicPoker;

    void OnPress(bool isPressed)
    {
        if (!isPressed)
            return;

        if(CardsStatesController.CurrentState == "DONPopup")
        {
            classicPoker.DONNoThanks();
            EventManager.TriggerEvent("StateChanged", "BetPhase");
            EventManager.TriggerEvent("PlaySound", "click");
            donPopup.SetActive(false);
        }
    }
}
