/// <summary>
/// On release, hides the grandparent object, plays a click and sends an unpaused HELP pause event.
/// </summary>
public class BingoHelpCloseButton : UIButton
{
    public override void OnPress(bool isPressed)
    {
        if (!isPressed)
        {
            transform.parent.parent.gameObject.SetActive(false);
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("Click"));
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPauseEvent(BINGO_PAUSE_STATE.HELP, false));
        }
    }
}
