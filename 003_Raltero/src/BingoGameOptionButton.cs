/*
 * Toggles a game option through BingoScoreCalculator and plays a click. A ComboPack press is
 * checked against a limit on total card value. If the limit is exceeded, a dialogue opens, and
 * closing it toggles the option back and unchecks the box.
 */
using UnityEngine;

public class BingoGameOptionButton : UIButton
{
    public string optionType = "ExtraPatterns";
    public string clickAudio;
    private UICheckbox uiCheckbox;
    public GameObject comboPackDisabledDialogue;

    void Awake()
    {
        uiCheckbox = gameObject.GetComponent<UICheckbox>();
    }

    public override void OnPress(bool isPressed)
    {
        if (!isPressed)
        {
            if (optionType == "ComboPack")
            {
                // The result is not used here; the check only opens the dialogue, and the toggle
                // below still happens.
                IsComboPackValid();
            }
            BingoScoreCalculator.Instance.ToggleGameOption(this);
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent(clickAudio));
        }
    }

    public void ResetButton()
    {
        if (uiCheckbox)
        {
            uiCheckbox.isChecked = false;
        }
    }

    public bool IsComboPackValid()
    {
        // The limit is strict: 100000 times 3 cards gives 300000, which is valid; times 4 gives
        // 400000, which opens the dialogue and returns false.
        if (BingoScoreCalculator.Instance.cardValue * BingoScoreCalculator.Instance.SelectedCards > (long)300000)
        {
            if (comboPackDisabledDialogue)
            {
                comboPackDisabledDialogue.SetActive(true);
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Toggles a second time to undo the press that opened the dialogue, then clears the checkbox.
    /// </summary>
    public void CloseComboPackDialogue()
    {
        if (comboPackDisabledDialogue)
        {
            comboPackDisabledDialogue.SetActive(false);
        }
        BingoScoreCalculator.Instance.ToggleGameOption(this);
        ResetButton();
    }
}
