/*
 * Special ball type whose daub awards a prize. The score calculator computes the prize from
 * cardValuePercentage, and a prize event announces it. The daub effect shows the rounded amount.
 */
using UnityEngine;

public class BingoPrizeBallType : BingoSpecialBallType
{
    public GameObject daubEffectPrize;
    public GameObject daubEffectPrize_RightAlign;
    public float cardValuePercentage = .3f;

    public override void NumberDaubed(BingoCardNumber num)
    {
        BingoEventManager.Instance.TriggerEvent(new BingoGotPrizeEvent(num.cardParentIndex, num, BingoScoreCalculator.Instance.ProcessPrizeForCard(num.cardParentIndex, num, cardValuePercentage)));
    }

    public override GameObject CreateDaub(BingoCardNumber num)
    {
        GameObject daub;
        // Card index 2 gets the right-aligned effect, and every other index gets the default one.
        if (num.cardParentIndex == 2)
        {
            daub = daubEffectPrize_RightAlign;
        }
        else
        {
            daub = daubEffectPrize;
        }

        GameObject effect = GameObject.Instantiate(daub, num.transform.position, num.transform.rotation);
        effect.transform.parent = num.transform.parent;
        effect.transform.localScale = Vector3.one;

        // With a cardValue of 1000 and the default .3, prizeAmt is 300. RoundToInt rounds to the
        // nearest whole number.
        int prizeAmt = Mathf.RoundToInt(BingoScoreCalculator.Instance.cardValue * cardValuePercentage);
        UILabel prizeAmtLabel = effect.GetComponentInChildren<UILabel>();
        if (prizeAmtLabel)
        {
            // The n0 format adds group separators and drops decimals, so 1250 shows as 1,250.
            prizeAmtLabel.text = string.Format("{0:n0}", prizeAmt);
        }
        return effect;
    }
}
