/*
 * Draws paylines by switching GameObjects on and off. The view registers itself with the presenter
 * when Zenject injects it. Each payline object in paylinesList is looked up by the id a win line
 * carries. Showing a win line activates its payline object and returns 0.
 */
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Utils;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    /// <summary>
    /// Shows and hides one object per payline, found by the payline id the spin result names.
    /// </summary>
    public class PaylinesHighlightView : MonoBehaviour, IPaylinesHighlightView
    {
        [SerializeField] public PaylineInfoVO[] paylinesList;

        /// <summary>
        /// The view becomes the presenter's target only once this injection has run.
        /// </summary>
        [Inject]
        public void InjectItself(IPaylinesHighlightPresenter paylinesHighlightPresenter)
        {
            paylinesHighlightPresenter.SetHighlightView(this);
        }

        public float ShowWinline(WinLineVO winLine, CoinFormat coinFormat, bool showColors)
        {
            // For example, a WinValue of 2650 with M_K_C gives "2.6K" before the line is shown.
            return ShowWinline(winLine, FormattingTools.FormatCoins(winLine.WinValue, coinFormat), showColors);
        }

        public float ShowWinline(WinLineVO winLineData, string text, bool showColors)
        {
            ShowPayline(winLineData.PaylineID);
            return 0;
        }

        public void ShowWinlines(IList<WinLineVO> winLines, CoinFormat coinFormat, bool showColors)
        {
            // Lines are only switched on here and lines already showing are not hidden, so callers
            // such as AnimateAllSymbolsTask call HideAll first.
            foreach (var winLine in winLines)
            {
                ShowWinline(winLine, coinFormat, showColors);
            }
        }

        public void ShowPayline(string paylineID) => SetActive(paylineID, true);

        public void ShowAllPaylines() => SetActive(null, true);

        public void HidePayline(string paylineID) => SetActive(paylineID, false);

        public void HideAll() => SetActive(null, false);

        /// <summary>
        /// A null id sets every line.
        /// </summary>
        private void SetActive(string paylineID, bool active)
        {
            foreach (var payline in paylinesList)
            {
                // The string comparison is ordinal. Every entry with a matching id is toggled, and
                // an id that is not in the list changes nothing.
                if (paylineID == null || payline.id == paylineID)
                {
                    payline.winline.SetActive(active);
                }
            }
        }

        /// <summary>
        /// Serializable so that pairs of id and object can be filled in through the Inspector.
        /// </summary>
        [global::System.Serializable]
        public class PaylineInfoVO
        {
            public string id;
            public GameObject winline;
        }
    }
}
