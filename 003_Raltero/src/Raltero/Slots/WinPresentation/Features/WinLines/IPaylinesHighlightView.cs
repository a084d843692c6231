/*
 * Draws win lines and paylines; the single win line methods return a float, while multi-line,
 * payline and hide calls return nothing.
 */
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Utils;
using System.Collections.Generic;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    public interface IPaylinesHighlightView
    {
        float ShowWinline(WinLineVO winLine, CoinFormat coinFormat, bool showColors);
        float ShowWinline(WinLineVO winLineData, string text, bool showColors);
        void ShowWinlines(IList<WinLineVO> winLines, CoinFormat coinFormat, bool showColors);

        /// <summary>
        /// Paylines are addressed by string id here, whereas win lines arrive as WinLineVO objects.
        /// </summary>
        void ShowPayline(string paylineID);
        void ShowAllPaylines();
        void HidePayline(string paylineID);

        void HideAll();
    }
}
