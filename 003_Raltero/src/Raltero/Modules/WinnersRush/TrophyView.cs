/*
 * Shows the player's trophy and optional plus badge as a serializable block edited inside a view's
 * inspector. Set records the tier and flag and picks sprites by tier index. Hide turns both images
 * off.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

namespace Raltero.Modules.WinnersRush
{
    [Serializable]
    public class TrophyView
    {
        #region Serializable fields
        /// <summary>
        /// Both arrays are indexed by tier: 0 Bronze, 1 Silver, 2 Gold, 3 Platinum. _trophys needs
        /// four entries and _trophysPlus at least three.
        /// </summary>
        [SerializeField] private Sprite[] _trophys;
        [SerializeField] private Sprite[] _trophysPlus;
        [SerializeField] private Image _trophy;
        [SerializeField] private Image _trophyPlus;
        #endregion

        #region Inspector fields
        /// <summary>
        /// Last values passed to Set. Hide leaves them unchanged.
        /// </summary>
        [HideInInspector] public TrophyTier TrophyTier;
        [HideInInspector] public bool HasPlus;
        #endregion
        
        #region Methods
        public void Hide()
        {
            _trophy.gameObject.SetActive(false);
            _trophyPlus.gameObject.SetActive(false);
        }

        public void Set(TrophyTier tier, bool plus)
        {
            TrophyTier = tier;
            HasPlus = plus;
            
            // A tier not listed here updates the two fields but leaves both images as they were.
            switch (tier)
            {
                case TrophyTier.Bronze:
                    SetTrophy(_trophys[0]);
                    SetPlus(plus, _trophysPlus[0]);
                    break;
                case TrophyTier.Silver:
                    SetTrophy(_trophys[1]);
                    SetPlus(plus, _trophysPlus[1]);
                    break;
                case TrophyTier.Gold:
                    SetTrophy(_trophys[2]);
                    SetPlus(plus, _trophysPlus[2]);
                    break;
                case TrophyTier.Platinum:
                    // Platinum has no plus sprite, so the badge is hidden whatever plus is.
                    SetTrophy(_trophys[3]);
                    _trophyPlus.gameObject.SetActive(false);
                    break;
            }
        }

        private void SetTrophy(Sprite trophy)
        {
            _trophy.sprite = trophy;
            _trophy.gameObject.SetActive(true);
        }

        private void SetPlus(bool plus, Sprite sprite)
        {
            if (plus)
            {
                _trophyPlus.gameObject.SetActive(true);
                _trophyPlus.sprite = sprite;
            }
            else
            {
                _trophyPlus.gameObject.SetActive(false);
            }
        }
        #endregion
    }
}
