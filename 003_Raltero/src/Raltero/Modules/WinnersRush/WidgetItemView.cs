/*
 * Shows one leaderboard row of the side widget: rank, points, profile picture, and a dark
 * background on rows that are not the local user's. Set stores the values, then either writes them
 * straight to the UI or plays the update animator state. The animator path is taken when a visible
 * row changes owner or rank, and in that case this method does not write the values.
 */
using Frame.Utils;

using TMPro;

using UnityEngine;
using UnityEngine.UI;

namespace Raltero.Modules.WinnersRush
{
    public class WidgetItemView : MonoBehaviour
    {
        #region Serializable fields
        [SerializeField] private TMP_Text _rankText;
        [SerializeField] private RawImage _profileImage;
        [SerializeField] private TMP_Text _pointsText;
        [SerializeField] private Texture _defaultProfileTexture;
        [SerializeField] private Animator _animator;
        [SerializeField] private GameObject _darkBackground;
        [SerializeField] private string _updateStateName;
        [SerializeField] private string _noRankText;
        #endregion

        #region Non Serializable fields
        private string _userId;
        private int _rank;
        private long _points;
        private bool _goldenCard;
        private Texture _texture;
        #endregion
        
        #region Methods
        public void Set(string userId, int rank, long points, bool goldenCard, Texture texture)
        {
            // Animation needs an active object, a row filled before and a new user or rank. A
            // points-only change, or the first fill when _userId is still empty, writes the view
            // directly.
            var triggerAnimation = gameObject.activeSelf && !string.IsNullOrEmpty(_userId) && (_userId != userId || _rank != rank);

            _userId = userId;
            _rank = rank;
            _points = points;
            _texture = texture;
            _goldenCard = goldenCard;

            if (triggerAnimation)
            {
                _animator.Play(_updateStateName);
            }
            else
            {
                SetView();
            }
        }

        private void SetView()
        {
            _darkBackground.SetActive(!_goldenCard);
            // Rows with zero or negative points show _noRankText instead of the rank. For example,
            // rank 7 with 0 points shows _noRankText.
            _rankText.text = _points > 0 ? _rank.ToString() : _noRankText;

            _pointsText.text = FormattingTools.FormatCoins(_points, CoinFormat.SuffixDecimals, DecimalAmount.Two);

            // A missing texture falls back to the default profile picture.
            _profileImage.texture = _texture != null ? _texture : _defaultProfileTexture;
        }
        #endregion
    }
}
