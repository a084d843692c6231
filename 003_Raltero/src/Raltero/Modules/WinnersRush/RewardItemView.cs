/*
 * Fills one row of the rewards table. The place reads "#3" when both ranks match and "#4 - #10"
 * for a range. Chips alone show when there are no medallions; otherwise medallions show, with
 * chips as a prefix.
 */
using TMPro;

using UnityEngine;

namespace Raltero.Modules.WinnersRush
{
    public class RewardItemView : MonoBehaviour
    {
        #region Serializable fields
        [SerializeField] private TMP_Text _placeText;
        [SerializeField] private TMP_Text _chipsText;
        [SerializeField] private TMP_Text _chipsPlusText;
        [SerializeField] private TMP_Text _medallionsText;
        #endregion

        #region Methods
        public void SetInfo(int rankFrom, int rankTo, long chips, long medallions)
        {
            var place = $"#{rankFrom}";

            if (rankFrom != rankTo)
            {
                place = $"{place} - #{rankTo}";
            }

            _placeText.text = place;

            // Any positive medallion count selects medallion mode. Example: chips 1000 and
            // medallions 2 give "1,000 +" beside "x2" with the current culture's group separator.
            // Chips 0 hide the prefix.
            var chipsActive = medallions <= 0;

            _chipsText.gameObject.SetActive(chipsActive);
            _medallionsText.gameObject.SetActive(!chipsActive);

            if (chipsActive)
            {
                _chipsText.text = chips.ToString("N0");
            }
            else
            {
                var hasChipReward = chips > 0;
                _chipsPlusText.gameObject.SetActive(hasChipReward);

                if (hasChipReward)
                {
                    _chipsPlusText.text = $"{chips:N0} +";
                }

                _medallionsText.text = $"x{medallions:N0}";
            }
        }
        #endregion
    }
}
