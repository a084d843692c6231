/*
 * Cycles a speed setting through 0, 1 and 2 from a button, shows it with two green arrows and
 * reports it to ClassicPoker. The injected screen model blocks changes while a modal is open. The
 * event handlers enable the button only in the bet, hold and DON states and disable it on pause.
 * Unlike the deal button, nothing re-checks the state each frame.
 */
using UnityEngine;
using Zenject;
using Frame.ScreenManagement;
using Assets.Script.Systems.Utilities.Loading;

public class SpeedController : MonoBehaviour {

    [SerializeField]
    private GameObject GreenArrow2;
    [SerializeField]
    private GameObject GreenArrow3;
    [SerializeField]
    private ClassicPoker classicPoker;

    private int speed;

    public int Speed { get { return speed; } }

    IScreenModel _screenModel;

    [Inject]
    public void Init(IScreenModel screenModel)
    {
        _screenModel = screenModel;
    }

    // Use this for initialization
    void Start()
    {
        GreenArrow2.SetActive(false);
        GreenArrow3.SetActive(false);

        EventManager.RegisterEvent("StateChanged", Event_StateChanged, 1f);
        EventManager.RegisterEvent("Pause", Event_Pause);
    }

    void OnDestroy()
    {
        EventManager.RemoveEvent("StateChanged", Event_StateChanged);
        EventManager.RemoveEvent("Pause", Event_Pause);
    }

    private void Event_Pause(object[] param)
    {
        gameObject.GetComponent<UIImageButtonExtended>().disabled = true;
    }

    private void Event_StateChanged(object[] param)
    {
        string state = param[0] as string;
        // DONSelect enables this button, while the deal button treats it as an unlisted state.
        if (state == "BetPhase" || state == "HoldPhase" || state == "DONPopup" || state == "DONSelect")
        {
            gameObject.GetComponent<UIImageButtonExtended>().disabled = false;
        }
        else
        {
            gameObject.GetComponent<UIImageButtonExtended>().disabled = true;
        }
    }

    void OnPress(bool isPressed)
    {        
        if (!isPressed)            
            return;

        if (gameObject.GetComponent<UIImageButtonExtended>().disabled == false)
        {
            EventManager.TriggerEvent("PlaySound", "click");
            ChangeSpeed();
        }
    }

    public void ChangeSpeed()
    {
        // Returns before any change, so neither the arrows nor ClassicPoker see a press made while
        // a modal is open.
        if (_screenModel.ModalState) { return; }

        int oldSpeed = speed;

        // Wraps from 2 back to 0.
        if (++speed > 2)
        {
            speed = 0;
        }
        switch(speed)
        {
            case 0:
                GreenArrow2.SetActive(false);
                GreenArrow3.SetActive(false);
                break;

            case 1:
                GreenArrow2.SetActive(true);
                GreenArrow3.SetActive(false);
                break;

            case 2:
                GreenArrow2.SetActive(true);
                GreenArrow3.SetActive(true);
                break;
        }

        // The second argument is the step taken: +1 normally, -2 when wrapping from 2 to 0.
        classicPoker.SpeedChange(speed, speed - oldSpeed);
    }
}
