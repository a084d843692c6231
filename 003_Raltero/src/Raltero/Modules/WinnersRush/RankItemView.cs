/*
 * Fills one leaderboard row from values passed to SetInfo. It toggles the up or down rank icon,
 * picks the gold or glossy panel sprite, and falls back to a default texture when no profile image
 * is given. A user with zero or fewer points shows the _noPlaceText instead of a place number,
 * e.g. place 3 with 0 points shows that text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Raltero.Modules.WinnersRush
{
    public class RankItemView : MonoBehaviour
    {
    
        [SerializeField] private GameObject _levelUpIcon;
        [SerializeField] private GameObject _levelDownIcon;
        [SerializeField] private TMP_Text _placeText;
        [SerializeField] private RawImage _profileImage;
        [SerializeField] private TMP_Text _name;
        [SerializeField] private TMP_Text _points;
        [SerializeField] private Image _panel;
        [SerializeField] private Sprite _goldPanel;
        [SerializeField] private Sprite _glossyPanel;
        [SerializeField] private Texture _defaultTexture;
        [SerializeField] private GameObject _divider;

        [SerializeField] private string _noPlaceText;
    

        public void SetInfo(bool showDivider, bool goldPanelActive, int place, Texture profileTexture, string nickname, long points, RankIcon rankIcon)
        {
            // The divider is optional, so rows without one can use the same component.
            if (_divider != null)
            {
                _divider.SetActive(showDivider);
            }
            _levelUpIcon.SetActive(rankIcon == RankIcon.Up);
            _levelDownIcon.SetActive(rankIcon == RankIcon.Down);
            _placeText.text = points > 0 ? place.ToString() : _noPlaceText;
            _profileImage.texture = profileTexture == null ? _defaultTexture : profileTexture;
            _name.text = nickname;
            // Points use current-culture grouping, e.g. 1500 becomes "1,500".
            _points.text = points.ToString("N0");
            _panel.sprite = goldPanelActive ? _goldPanel : _glossyPanel;
        }
    }
}
