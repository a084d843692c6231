/*
 * Starts looping win line animations for an array of WinLineVO, and stops them through
 * StopLooping, which takes an optional completion callback.
 */
namespace Raltero.Slots.InformationPhase {
    using System;
    using Raltero.Slots.Services.SpinService.Data;
    using Raltero.Slots.Utils;

    public interface IWinLinesAnimationLooper
    {
        /// <summary>
        /// Only the first three arguments are required. The message options default to off, both
        /// message formats to "#", and both coin formats to CoinFormat.Commas.
        /// </summary>
        void StartLooping(
            WinLineVO[] winLineVOs,
            bool withDarkOverlay,
            bool withAudio,
            bool shouldShowMessage = false,
            bool withIconsOnMessage = false,
            string messageContainerId = "",
            string messageFormat = "#",
            CoinFormat coinFormat = CoinFormat.Commas,
            bool withWaysMessageFormat = false,
            string waysMessageFormat = "#",
            CoinFormat winLineCoinFormat = CoinFormat.Commas
        );
        /// <summary>
        /// onStopComplete defaults to null, so callers may stop without passing a callback.
        /// </summary>
        void StopLooping(Action onStopComplete = null);
    }
}
