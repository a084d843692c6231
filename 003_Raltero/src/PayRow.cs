/*
 * One paytable column: it shows each hand's payout for one bet, highlights itself with a red or
 * blue background, and can flash one prize label. PopulatePrizes multiplies PayoutValues by the
 * bet, abbreviating large values with M normally or K in high-roller mode. BlinkPrize starts a
 * coroutine that alternates white and yellow until StopBlink clears the shared flag.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class PayRow : MonoBehaviour
{
    [SerializeField]
    private UILabel[] prizes;
    [SerializeField]
    private GameObject blueBackground;
    [SerializeField]
    private GameObject redBackground;
    [SerializeField]
    private float blinkTime = 0.5f;

    /// <summary>
    /// Indexed in step with prizes, so a row must not have more prize labels than this array has
    /// entries.
    /// </summary>
    public static int[] PayoutValues = new int[] { 1, 2, 3, 4, 6, 9, 25, 50, 500 };
    
    private bool blink;

    // Use this for initialization
    void Awake()
    {
        Selected(false);
    }

    void Start()
    {
    }

    public void PopulatePrizes(long betValue)
    {
        if(!ClassicPoker.HIGH_ROLLER)
        {
            // 10e5 is 1,000,000. Example: payout 500 at bet 5,000 gives 2,500,000, which takes the
            // M branch.
            double million = 10e5;
            for (int i = 0; i < prizes.Length; ++i)
            {
                double prize = PayoutValues[i] * betValue;
                if (prize < million)
                {
                    prizes[i].text = string.Format(CultureInfo.InvariantCulture, "{0:n0}", prize);
                }
                else
                {
                    double millions = prize / million;
                    prizes[i].text = millions + "M";
                }
            }
        }
        else
        {
            double thousand = 1000;
            for (int i = 0; i < prizes.Length; ++i)
            {
                prizes[i].text = "0";
                // In high-roller mode each label is right-pivoted at x 107 before its text is set.
                prizes[i].transform.localPosition = new Vector3(107,prizes[i].transform.localPosition.y,prizes[i].transform.localPosition.z);
                prizes[i].pivot = UIWidget.Pivot.Right;
                double prize = PayoutValues[i] * betValue;
                if (prize < thousand)
                {
                    prizes[i].text = string.Format(CultureInfo.InvariantCulture, "{0:n0}", prize);
                }
                else
                {
                    // Example: payout 9 at bet 250 is 2,250, and the n0 format rounds 2.25 to show
                    // 2K.
                    double thousands = prize / thousand;
                    prizes[i].text = string.Format(CultureInfo.InvariantCulture, "{0:n0}", thousands);
                    prizes[i].text += "K";
                }
            }            
        }
    }

    public void Selected(bool select)
    {
        blueBackground.SetActive(!select);
        redBackground.SetActive(select);
    }

    public void BlinkPrize(int prize)
    {
        blink = true;
        StartCoroutine(BlinkColor(prizes[prize]));
    }

    public void StopBlink()
    {
        blink = false;
    }

    private IEnumerator BlinkColor(UILabel label)
    {
        // One flag ends every running blink, so StopBlink stops them all within one blink period;
        // calling BlinkPrize twice starts two coroutines.
        while(blink)
        {
            label.color = Color.white;
            yield return new WaitForSeconds(blinkTime);
            label.color = Color.yellow;
            yield return new WaitForSeconds(blinkTime);            
        }
    }
}
