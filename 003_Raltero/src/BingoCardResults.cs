/*
 * Shows the result for a one-based card number. Numbers above the selected card count hide the
 * panel. Otherwise it copies the live card at index number-1 and shows that card's score with
 * group separators and no decimals.
 */
using UnityEngine;

public class BingoCardResults : MonoBehaviour
{
	public BingoCard card;

	public UILabel score;

	public void SetupFromCard(int number)
	{
		if (number > BingoScoreCalculator.Instance.SelectedCards)
		{
			base.gameObject.SetActive(value: false);
			return;
		}
		base.gameObject.SetActive(value: true);
		card.SetupFromExisting(BingoCardManager.Instance.cardList[number - 1]);
		score.text = FormatNumber(BingoScoreCalculator.Instance.GetBingoScoreCard(number));
	}

	private string FormatNumber(long numberValue)
	{
		return $"{numberValue:n0}";
	}
}
