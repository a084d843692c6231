/*
 * Drives a deal or draw button from the card state. Awake subscribes to state-change and pause
 * events, and OnDestroy removes both. A press sends the configured message to the target object
 * only while the button is enabled. Update recomputes the enabled flag every frame from the
 * current state, so whatever the event handlers set lasts at most until the next frame.
 */
using UnityEngine;

public class DealButton : MonoBehaviour {

    [SerializeField]
	private GameObject target;
    [SerializeField]
    private string function;
    [SerializeField]
    private UILabel label;

    // Use this for initialization
    void Awake () {
        EventManager.RegisterEvent("StateChanged", Event_StateChanged);
        EventManager.RegisterEvent("Pause", Event_Pause);
    }

    void OnDestroy()
    {
        EventManager.RemoveEvent("StateChanged", Event_StateChanged);
        EventManager.RemoveEvent("Pause", Event_Pause);

    }

    void OnPress(bool isPressed)
    {
        // Acts only on press-down; the release call returns at once.
        if (!isPressed)
			return;
        if(gameObject.GetComponent<UIImageButtonExtended>().disabled == false)
        {
            EventManager.TriggerEvent("PlaySound", "click");
            // Send message to the target object
            target.SendMessage(function, SendMessageOptions.DontRequireReceiver);
        }
    }

    // Update is called once per frame
    void Update () {
        // In HoldPhase the label reads DRAW, and no state here sets any other text, so it stays
        // DRAW once shown.
        switch (CardsStatesController.CurrentState)
        {
            case "HoldPhase":
                label.text = "DRAW";
                gameObject.GetComponent<UIImageButtonExtended>().disabled = false;
                break;
            case "BetPhase":
            case "PokerInit":
            case "DONPopup":
                gameObject.GetComponent<UIImageButtonExtended>().disabled = false;
                break;
            default:
                gameObject.GetComponent<UIImageButtonExtended>().disabled = true;
                break;
        }
    }

    private void Event_Pause(object[] param)
    {
        gameObject.GetComponent<UIImageButtonExtended>().disabled = true;
    }

    private void Event_StateChanged(object[] param)
    {
        switch (param[0] as string)
        {
            case "HoldPhase":
                gameObject.GetComponent<UIImageButtonExtended>().disabled = false;
                break;
            case "BetPhase":
            case "PokerInit":
            case "DONPopup":
                gameObject.GetComponent<UIImageButtonExtended>().disabled = false;
                break;
            // PauseOut leaves the flag as it was, unlike unlisted states, which disable the
            // button.
            case "PauseOut":
                break;
            default:
                gameObject.GetComponent<UIImageButtonExtended>().disabled = true;
                break;
        }
    }

}
