/*
 * Forwards payline calls to a single view reference. SetHighlightView must run before any other
 * call, because until then _view is null and every forwarding method would throw a
 * NullReferenceException.
 */
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Utils;
using System.Collections.Generic;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    /// <summary>
    /// Passes the win presentation's payline calls to the view that registered itself through SetHighlightView.
    /// Symbol frames and tile highlights belong to other presenters; only the lines are drawn here.
    /// </summary>
    public class PaylinesHighlightPresenter : IPaylinesHighlightPresenter
    {
        private IPaylinesHighlightView _view;

        /// <summary>
        /// Only one view is held at a time, so a later registration replaces the earlier one.
        /// </summary>
        public void SetHighlightView(IPaylinesHighlightView payliensHighlightView)
        {
            _view = payliensHighlightView;
        }

        /// <summary>
        /// The overloads without a showColors argument always pass false.
        /// </summary>
        public void ShowWinline(WinLineVO winLine, CoinFormat coinFormat) => _view.ShowWinline(winLine, coinFormat, false);

        /// <summary>
        /// The caller's text goes to the view unchanged; no coin formatting is applied.
        /// </summary>
        public void ShowWinLine(WinLineVO winLine, string text) => _view.ShowWinline(winLine, text, false);

        public void ShowWinlines(IList<WinLineVO> winLines, CoinFormat coinFormat) => _view.ShowWinlines(winLines, coinFormat, false);

        public void ShowWinlines(IList<WinLineVO> winLines, CoinFormat coinFormat, bool showColors) => _view.ShowWinlines(winLines, coinFormat, showColors);

        public void ShowWinline(WinLineVO winLineVo, CoinFormat coinFormat, bool showSymbolPaylineFrames, bool showColors, bool incrementDisplayId = false, bool decrementDisplayId = false)
        {
            // Only showColors is passed on to the view from this overload.
            _view.ShowWinline(winLineVo, coinFormat, showColors);
        }

        public void ShowOnlyHighlightsOfWinline(WinLineVO winLineVo, float colorHue, bool shouldNotifyWinline)
        {
        }

        /// <summary>
        /// Payline ids are matched by the view's own list of objects.
        /// </summary>
        public void ShowPayline(string paylineID) => _view.ShowPayline(paylineID);

        public void ShowAllPaylines() => _view.ShowAllPaylines();

        public void HidePayline(string paylineID) => _view.HidePayline(paylineID);

        public void HideAll() => _view.HideAll();
    }
}
