/*
 * Runs as a task that starts the win line highlight rotation with two extra bonus settings and
 * then finishes at once. It forwards every base constructor argument unchanged and keeps whether
 * bonus lines are highlighted and which tile animation they use. Execute passes the spin's win
 * lines, the scatter bucks line and the line delay from base helpers to the looper, together with
 * these two values. Completion does not wait for the rotation, which keeps going through the
 * looper's highlight callbacks until something stops it.
 */
using Raltero.Slots.GameFeatures.Anticipation;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;
using Raltero.Slots.WinPresentation.Features.WinLines.Scripts;
using Raltero.Slots.WinPresentation.Features.ScatterBucks.Model;
using Raltero.Slots.WinTiersSystem;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.ScatterBucks
{
    [SPKTask("StartLoopingWinLinesAndBonusHighlightAnimations", Description = "For the message format {0}=CoinsWon {1}=PaylineId {2}=Ways")]
    [SPKParameter("Shuld hglight Bonus Lines", typeof(bool), Index = 17)]
    [SPKParameter("Bonus tile animation", typeof(TileAnimation), Index = 18)]
    public class StartLoopingWinLinesAndBonusHighlightAnimations : StartLoopingWinLinesHighlightAnimations
    {
        /// <summary>
        /// Passed to the looper; when true, lines whose symbol is in the anticipation configuration
        /// are shown instead of skipped, and the scatter bucks line is left out of the rotation.
        /// </summary>
        protected bool _higlightBonusTile;
        /// <summary>
        /// Animation played on those bonus lines' tiles in place of the normal WIN animation.
        /// </summary>
        protected TileAnimation _bonusTileAnimation;

        /// <summary>
        /// Only the last two parameters belong to this class; all the others go unchanged to the
        /// base constructor.
        /// </summary>
        public StartLoopingWinLinesAndBonusHighlightAnimations(
            bool withDarkOverlay,
            bool withAudio,
            bool shouldShowMessage,
            bool withIconsOnMessage,
            string messageContainerId,
            string messageFormat,
            CoinFormat coinFormat,
            bool withSpecialMessageForWays,
            string waysMessageFormat,
            CoinFormat winLineCoinFormat,
            float secondsBetweenPaylines,
            bool showSymbolPaylineFrames,
            bool showWinLineColors,
            string scatterBucksMessageContainerId,
            string scatterBucksMessageFormat,
            WinDataProvider winDataProvider,
            [InjectOptional] IWinLinesAnimationLooperHighlight winLinesAnimationLooper,
            [InjectOptional] IScatterBucksModel scatterBucksModel,
            bool useRollupTime,
            bool incrementPaylinesDisplayId,
            bool decrementPaylinesDisplayId,
            WinTiersModel winTiersModel,
            AnticipationConfigVO anticipationConfigVo,
            bool higlightBonusTile,
            TileAnimation bonusTileAnimation
            ) : base(withDarkOverlay, withAudio, shouldShowMessage, withIconsOnMessage, messageContainerId, messageFormat, coinFormat, withSpecialMessageForWays, waysMessageFormat, winLineCoinFormat, secondsBetweenPaylines, showSymbolPaylineFrames, showWinLineColors, scatterBucksMessageContainerId, scatterBucksMessageFormat, winDataProvider, winLinesAnimationLooper, scatterBucksModel, useRollupTime, incrementPaylinesDisplayId, decrementPaylinesDisplayId, winTiersModel, anticipationConfigVo)
        {
            _higlightBonusTile = higlightBonusTile;
            _bonusTileAnimation = bonusTileAnimation;
        }

        public override void Execute()
        {
            var scatterBucksWinline = ConstructScatterBucksWinline();
            var winlineDelay = GetWinlineDelay();
            // The arguments match the looper's long StartLooping overload by position, so the two
            // bonus values must stay between the scatter bucks message format and the payline
            // display id flags.
            _winLinesAnimationLooper.StartLooping(_winDataProvider.GetWinLines(), _withDarkOverlay, _withAudio, _shouldShowMessage, _withIconsOnMessage, _messageContainerId, _messageFormat, _coinFormat, _withSpecialMessageForWays, _waysMessageFormat, _winLineCoinFormat, winlineDelay, _showSymbolPaylineFrames, _showLineColors, scatterBucksWinline, _scatterBucksMessageContainerId, _scatterBucksMessageFormat, _higlightBonusTile, _bonusTileAnimation, _incrementPaylinesDisplayId, _decrementPaylinesDisplayId);
            // Called straight after starting, so the task ends while the lines keep cycling.
            Complete();
        }
    }
}
