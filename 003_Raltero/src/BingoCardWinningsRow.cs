/*
 * Fills one results row for a single bingo card. BingoCardScore holds per-card counters.
 * PopulateRow reads that card's score and winnings from BingoScoreCalculator, then either hides
 * the row when there is nothing to show or sets the sprite, the amount labels, the bonus bar and
 * the bingo name. Awake must run first, since PopulateRow restores the positions it caches.
 */
using UnityEngine;

public class BingoCardScore
{
	public int bingosReceived = 0;
	public int bonusBingosReceived = 0;
	public int bonusNumbersReceived = 0;
	public int prizeNumbersReceived = 0;
	public int prizeAmountReceived = 0;
	public int globalAmountRecieved = 0;
}

public class BingoCardWinningsRow : MonoBehaviour 
{
    public int cardNumber = 1; // Type via inspector to set what card this is UI for
	public UISprite cardSprite;
	public GameObject winParent;
	public UILabel winLabel;
	public UILabel winNumber;
	public GameObject bonusWinParent;
	public UILabel bonusWinNumber;
	public long bonusAmount;
	public int bingoType;
	public long bingoWinnings;
	private BingoCardScore cardScoreObject;
    float barSplitAdjust = .09f;
	Vector3 winParentOriginalPosition;
	Vector3 bonusWinParentOriginalPosition;


	void Awake()
	{
		// Cached once so each PopulateRow call offsets from the same base instead of stacking
		// shifts from earlier calls.
		winParentOriginalPosition = winParent.transform.localPosition;
		bonusWinParentOriginalPosition = bonusWinParent.transform.localPosition;
	}

	public void PopulateRow()
	{
		gameObject.SetActive(true);
		//Set back to original position before bumping up and down
		winParent.transform.localPosition = winParentOriginalPosition;
		bonusWinParent.transform.localPosition = bonusWinParentOriginalPosition;
		// sets correct winning card from sprite atlas
		cardSprite.spriteName = "card" + cardNumber + "-win";
		BingoScoreCalculator scoreCalculator = BingoScoreCalculator.Instance;
		cardScoreObject = scoreCalculator.GetCardScoreObject(cardNumber);
		// The row is hidden when the calculator has no score for this card or fewer cards were
		// selected, e.g. cardNumber 3 with SelectedCards 2.
		if(cardScoreObject == null || cardNumber > scoreCalculator.SelectedCards)
		{
			gameObject.SetActive(false);
			return;
		}

		bonusAmount = cardScoreObject.prizeAmountReceived;
        bingoWinnings = scoreCalculator.GetBingoScoreCard(cardNumber);
		bingoType = cardScoreObject.bingosReceived;

		// Show or hide bonus parent, as well as set the offsets for the transforms
		if(bonusAmount > 0)
		{
			bonusWinParent.SetActive(true);
			// Each bar moves 0.09 away from its base, so the two bars end up 0.18 apart.
			bonusWinParent.transform.localPosition = bonusWinParentOriginalPosition - (Vector3.up * barSplitAdjust);			
			winParent.transform.localPosition = winParentOriginalPosition + (Vector3.up * barSplitAdjust);			
		}
		else
		{
			bonusWinParent.SetActive(false);
		}

        winNumber.text = FormatNumber(bingoWinnings);
        bonusWinNumber.text = FormatNumber(bonusAmount);

		switch(bingoType)
		{
			case 0:
				winLabel.text = "No Prize";
			break;
			case 1:
				winLabel.text = "Bingo";
			break;
			case 2:
				winLabel.text = "Double Bingo";
			break;
			case 3:
				winLabel.text = "Triple Bingo";
			break;
		}

		// Counts above three use a generic label, e.g. 5 gives "5x Bingo"; a negative count leaves
		// the previous text in place.
		if(bingoType > 3)
		{
			winLabel.text = bingoType + "x Bingo";
		}
	}

    private string FormatNumber(long numberValue)
    {
        return string.Format("{0:n0}",numberValue);
    }
}
