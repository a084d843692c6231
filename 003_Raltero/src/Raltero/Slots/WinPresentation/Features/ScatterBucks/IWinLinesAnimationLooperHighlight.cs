/*
 * Extends IWinLinesAnimationLooper with one StartLooping method taking win lines plus options for
 * dark overlay, audio, messages, coin formats, payline timing, frames and colors, a scatter bucks
 * win line, bonus line highlighting and payline display id stepping.
 */
using Raltero.Slots.InformationPhase;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;

namespace Raltero.Slots.WinPresentation.Features.ScatterBucks
{
    public interface IWinLinesAnimationLooperHighlight : IWinLinesAnimationLooper
    {
        /// <summary>
        /// Only winLineVOs, withDarkOverlay and withAudio are required; coin formats default to
        /// Commas, secondsBetweenPaylines to float.NaN, message strings to empty or null, and
        /// bonusTileAnimation to WIN, so a three-argument call uses all defaults.
        /// </summary>
        void StartLooping(WinLineVO[] winLineVOs,
            bool withDarkOverlay,
            bool withAudio,
            bool shouldShowMessage = false,
            bool withIconsOnMessage = false,
            string messageContainerId = "",
            string messageFormat = "",
            CoinFormat coinFormat = CoinFormat.Commas,
            bool withWaysMessageFormat = false,
            string waysMessageFormat = "",
            CoinFormat winLineCoinFormat = CoinFormat.Commas,
            float secondsBetweenPaylines = float.NaN,
            bool showSymbolPaylineFrames = false,
            bool showLineColors = false,
            WinLineVO scatterBucksWinline = null,
            string scatterBucksMessageContainerId = null,
            string scatterBucksMessageFormat = null,
            bool isHglightBonusLines = false,
            TileAnimation bonusTileAnimation = TileAnimation.WIN,
            bool incrementPaylinesDisplayId = false,
            bool decrementPaylinesDisplayId = false);
    }
}
