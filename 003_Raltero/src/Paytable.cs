/*
 * Lays out one PayRow per bet level, tracks the selected one and scrolls the strip toward it.
 * Start fills each row from the normal or high-roller bet list, places it and selects row 0. The
 * next and previous methods move the selection within bounds. WinPrize and ResetPrize start and
 * stop the same prize blink on every row and on the titles row.
 */
using UnityEngine;

public class Paytable : MonoBehaviour {

    [SerializeField]
    private PayRow[] payrows;
    [SerializeField]
    private PayRow titles;

    private int currentBet;

    [SerializeField]
    private GameObject paytableScroll;

    private float[] rowPositions;
    
	// Use this for initialization
	void Start () {
        rowPositions = new float[payrows.Length];

        for (int i = 0; i < payrows.Length; ++i)
        {
            if (ClassicPoker.HIGH_ROLLER)
                payrows[i].PopulatePrizes(ClassicPoker.HIGH_ROLLER_BETS[i]);
            else
                payrows[i].PopulatePrizes(ClassicPoker.BETS[i]);
            // Rows sit 250 apart, at x 350, 600, 850 and so on.
            rowPositions[i] = 250 * i + 350;
            payrows[i].transform.localPosition = new Vector3(rowPositions[i], 0, 0);
        }
        payrows[currentBet].Selected(true);
	}

    public void SelectNextBet()
    {
        if (currentBet < payrows.Length - 1)
        {
            payrows[currentBet].Selected(false);
            ++currentBet;
            payrows[currentBet].Selected(true);
        }
        UpdateScroll();
    }

    public void SelectPrevBet()
    {
        if (currentBet > 0)
        {
            payrows[currentBet].Selected(false);
            --currentBet;
            payrows[currentBet].Selected(true);
        }
        UpdateScroll();
    }

    private void UpdateScroll()
    {
        // scroll
        if (currentBet > 0 && currentBet < payrows.Length - 1)
        {
            TweenPosition.Begin(paytableScroll, 0.5f, new Vector3(-rowPositions[currentBet] + 600, 0, 0));
        }
    }


    public void WinPrize(int prize)
    {
        foreach(PayRow row in payrows)
        {
            // prize is 1-based here, while BlinkPrize takes a label index.
            row.BlinkPrize(prize - 1);
        }
        titles.BlinkPrize(prize - 1);
    }

    public void ResetPrize()
    {
        foreach (PayRow row in payrows)
        {
            row.StopBlink();
        }

        titles.StopBlink();
    }

}
