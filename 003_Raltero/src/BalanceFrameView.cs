/*
 * Tints the user label and balance amount with the seated colour on start, then SetColour switches
 * both between the seated and sat-out colours.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BalanceFrameView : MonoBehaviour
{
    [SerializeField] private TMP_Text userLabel;
    [SerializeField] private TMP_Text balanceAmount;

    /// <summary>
    /// Inspector-editable defaults, set as 0–255 byte colours.
    /// </summary>
    [SerializeField] private Color satOutColor = new Color32(110, 137, 190, 255);
    [SerializeField] private Color satInColor = new Color32(234, 210, 160, 255);

    // Start is called before the first frame update
    private void Start()
    {
        userLabel.color = satInColor;
        balanceAmount.color = satInColor;
    }

    public void SetColour(bool seated)
    {
        userLabel.color = seated ? satInColor : satOutColor;
        balanceAmount.color = seated ? satInColor : satOutColor;
    }
}
