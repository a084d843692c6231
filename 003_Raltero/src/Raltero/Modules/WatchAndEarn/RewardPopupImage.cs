/*
 * Shows a reward by formatting the serialized pattern with the chip amount, which fills the {0}
 * placeholder, into a TextMeshPro label.
 */
using System;
using TMPro;
using UnityEngine;

namespace Raltero.Modules.WatchAndEarn
{
    public class RewardPopupImage : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI rewardTextComponent;
        [SerializeField] private string rewardStrigPattern = "You have earned {0} chips!";

        public void SetReward(string chipReward)
        {
            rewardTextComponent.text = String.Format(rewardStrigPattern, chipReward);
        }
    }
}
