/// <summary>
/// Hides itself, then sends an unpaused PLAYER pause event and a click sound.
/// </summary>
public class BingoPauseOverlayButton : UIButton
{
    public void PauseOverlayPressed()
    {
        gameObject.SetActive(false);
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPauseEvent(BINGO_PAUSE_STATE.PLAYER, false));
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("Click"));
    }
}
