/*
 * Special ball type that raises a bonus event with value 1 when the ball is picked, and on daub
 * places its daub effect over the card number.
 */
using UnityEngine;

public class BingoBonusBallType : BingoSpecialBallType
{
    public GameObject daubEffect;
    public GameObject ballEffect;

    public override void BallPicked()
    {
        BingoEventManager.Instance.TriggerEvent(new BingoGotBonusEvent(1, null));
    }

    public override void NumberDaubed(BingoCardNumber num)
    {
    }

    public override GameObject CreateDaub(BingoCardNumber num)
    {
        GameObject effect = GameObject.Instantiate(daubEffect, num.transform.position, num.transform.rotation);
        effect.transform.parent = num.transform.parent;
        effect.transform.localScale = Vector3.one;
        // Moves the effect 80 units along local -z from the number's position, so it sits at a
        // separate depth.
        effect.transform.localPosition += Vector3.back * 80;

        return effect;
    }
}
