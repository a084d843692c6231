/*
 * Presenter over an IPaylinesHighlightView given through SetHighlightView: it shows one or many
 * win lines with a coin format or explicit text, optional frames, colors and display id stepping,
 * shows or hides single paylines by string id or all paylines, and hides everything.
 */
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Utils;
using System.Collections.Generic;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    public interface IPaylinesHighlightPresenter
    {
        void SetHighlightView(IPaylinesHighlightView payliensHighlightView);
        void ShowWinline(WinLineVO winLine, CoinFormat coinFormat);
        void ShowWinLine(WinLineVO winLine, string text);
        void ShowWinlines(IList<WinLineVO> winLines, CoinFormat coinFormat);
        void HideAll();
        void ShowWinline(WinLineVO winLineVo, CoinFormat coinFormat, bool showSymbolPaylineFrames, bool showColors, bool incrementDisplayId = false, bool decrementDisplayId = false);
        /// <summary>
        /// Unlike the other win line methods it takes a color hue and a flag saying whether to
        /// notify the win line.
        /// </summary>
        void ShowOnlyHighlightsOfWinline(WinLineVO winLineVo, float colorHue, bool shouldNotifyWinline);

        void ShowWinlines(IList<WinLineVO> winLines, CoinFormat coinFormat, bool showColors);

        void ShowPayline(string paylineID);
        void ShowAllPaylines();
        void HidePayline(string paylineID);
    }
}
