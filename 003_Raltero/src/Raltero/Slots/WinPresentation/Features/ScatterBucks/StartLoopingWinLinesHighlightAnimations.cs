/*
 * Sequence task that starts the looping win-line highlight with Scatter Bucks support and then
 * completes at once. The eighteen SPKParameter values reach the constructor in their index order,
 * with injected services placed between them, and are kept in protected readonly fields for
 * subclasses. Execute builds one extra win line covering all scatter buck positions, works out the
 * pause between paylines, and hands both to the win-lines animation looper, together with the
 * provider's win lines and every stored setting.
 */
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.GameFeatures.Anticipation;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;
using Raltero.Slots.WinPresentation.Features.ScatterBucks.Model;
using Raltero.Slots.WinTiersSystem;
using Zenject;


namespace Raltero.Slots.WinPresentation.Features.ScatterBucks
{
    [SPKTask("StartLoopingWinLinesHighlightAnimations", Description = "For the message format {0}=CoinsWon {1}=PaylineId {2}=Ways")]
    [SPKParameter("WithDarkOverlay", typeof(bool), Index = 0)]
    [SPKParameter("WithAudio", typeof(bool), Index = 1)]
    [SPKParameter("ShouldShowMessage", typeof(bool), Index = 2)]
    [SPKParameter("WithIconsOnMessage", typeof(bool), Index = 3)]
    [SPKParameter("MessageContainerId", typeof(string), Index = 4)]
    [SPKParameter("MessageFormat (eg. pays {0})", typeof(string), Index = 5)]
    [SPKParameter("Coins Format", typeof(CoinFormat), Index = 6)]
    [SPKParameter("HasSpecialMessageForWays", typeof(bool), Index = 7)]
    [SPKParameter("MessageFormatWithWays (eg. x {2} pays {0})", typeof(string), Index = 8)]
    [SPKParameter("Win Line Coins Format", typeof(CoinFormat), Index = 9)]
    [SPKParameter("SecondsBetweenPaylines", typeof(float), Index = 10)]
    [SPKParameter("ShowSymbolPaylineFrames", typeof(bool), Index = 11)]
    [SPKParameter("ShowLineColors", typeof(bool), Index = 12)]
    [SPKParameter("Scatter Bucks MessageContainerId", typeof(string), Index = 13)]
    [SPKParameter("Scatter Bucks MessageFormat (eg. pays {0})", typeof(string), Index = 14)]
    [SPKParameter("Use Rollup time", typeof(bool), Index = 15)]
    [SPKParameter("Increment Paylines Display Id", typeof(bool), Index = 16)]
    [SPKParameter("Decrement Paylines Display Id", typeof(bool), Index = 17)]
    public class StartLoopingWinLinesHighlightAnimations : AbstractTask
    {
        // Settings from the SPKParameter list, fixed at construction.
        protected readonly bool _withAudio;
        protected readonly bool _withDarkOverlay;
        protected readonly bool _shouldShowMessage;
        protected readonly bool _withIconsOnMessage;
        protected readonly bool _withSpecialMessageForWays;
        protected readonly string _messageContainerId;
        protected readonly string _messageFormat;
        protected readonly string _waysMessageFormat;
        protected readonly CoinFormat _coinFormat;
        protected readonly CoinFormat _winLineCoinFormat;
        // Supplies the real win lines and the win as a multiple of bet, read fresh on each
        // Execute.
        protected readonly WinDataProvider _winDataProvider;
        // Both the looper and the Scatter Bucks model are injected optionally and may be null.
        protected readonly IWinLinesAnimationLooperHighlight _winLinesAnimationLooper;
        protected readonly IScatterBucksModel _scatterBucksModel;
        protected readonly bool _useRollupTime;
        // Only consulted when useRollupTime is set; a null tiers model keeps the fixed payline
        // delay.
        protected readonly WinTiersModel _winTiersModel;
        // Its anticipation symbols are left out when rollup time is spread over win lines.
        protected readonly AnticipationConfigVO _anticipationConfigVo;
        protected readonly float _secondsBetweenPaylines;
        protected readonly bool _showSymbolPaylineFrames;
        protected readonly bool _showLineColors;
        protected readonly string _scatterBucksMessageContainerId;
        protected readonly string _scatterBucksMessageFormat;
        protected readonly bool _incrementPaylinesDisplayId;
        protected readonly bool _decrementPaylinesDisplayId;

        // Config parameters appear in SPKParameter index order once the injected services are
        // skipped: indices 0 to 14 come first, then the provider, looper and Scatter Bucks model,
        // then indices 15 to 17, then the tiers model and anticipation config.
        public StartLoopingWinLinesHighlightAnimations(bool withDarkOverlay,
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
                                                       [InjectOptional]
                                                       IWinLinesAnimationLooperHighlight winLinesAnimationLooper,
                                                       [InjectOptional] IScatterBucksModel scatterBucksModel,
                                                       bool useRollupTime,
                                                       bool incrementPaylinesDisplayId,
                                                       bool decrementPaylinesDisplayId,
                                                       WinTiersModel winTiersModel,
                                                       AnticipationConfigVO anticipationConfigVo)
        {
            _withAudio = withAudio;
            _winDataProvider = winDataProvider;
            _withIconsOnMessage = withIconsOnMessage;
            _withDarkOverlay = withDarkOverlay;
            _winLinesAnimationLooper = winLinesAnimationLooper;

            // A missing looper binding only logs here; the message names the configuration switch
            // that binds the Scatter Bucks looper.
            if (_winLinesAnimationLooper == null)
            {
                UnityEngine.Debug.LogError("To use the task '" + this.GetType() + "' you should enable SpkConfig->WinFeature->UseWinLooperWithScatterBucks");
            }

            _shouldShowMessage = shouldShowMessage;
            _messageContainerId = messageContainerId;
            _messageFormat = messageFormat;
            _withSpecialMessageForWays = withSpecialMessageForWays;
            _waysMessageFormat = waysMessageFormat;
            _coinFormat = coinFormat;
            _winLineCoinFormat = winLineCoinFormat;
            _secondsBetweenPaylines = secondsBetweenPaylines;
            _showSymbolPaylineFrames = showSymbolPaylineFrames;
            _showLineColors = showWinLineColors;
            _scatterBucksModel = scatterBucksModel;
            _scatterBucksMessageContainerId = scatterBucksMessageContainerId;
            _scatterBucksMessageFormat = scatterBucksMessageFormat;
            _useRollupTime = useRollupTime;
            _winTiersModel = winTiersModel;
            _anticipationConfigVo = anticipationConfigVo;
            _incrementPaylinesDisplayId = incrementPaylinesDisplayId;
            _decrementPaylinesDisplayId = decrementPaylinesDisplayId;
        }

        public override void Execute()
        {
            // The Scatter Bucks line is built before StartLooping so it travels as its own
            // argument beside the real win lines; it is null when no Scatter Bucks model is bound.
            var scatterBucksWinline = ConstructScatterBucksWinline();
            var winlineDelay = GetWinlineDelay();
            // The looper receives the settings in its own order; false and TileAnimation.WIN are
            // fixed values that this task does not expose as parameters.
            _winLinesAnimationLooper.StartLooping(_winDataProvider.GetWinLines(), _withDarkOverlay, _withAudio,
                _shouldShowMessage, _withIconsOnMessage,
                _messageContainerId, _messageFormat, _coinFormat,
                _withSpecialMessageForWays, _waysMessageFormat, _winLineCoinFormat,
                winlineDelay, _showSymbolPaylineFrames,
                _showLineColors, scatterBucksWinline, _scatterBucksMessageContainerId, _scatterBucksMessageFormat,
                false, TileAnimation.WIN, _incrementPaylinesDisplayId, _decrementPaylinesDisplayId);

            // Complete is called as soon as StartLooping returns, so the sequence does not wait
            // for any loop to end.
            Complete();
        }

        // Packs every scatter buck into one WinLineVO: the model's symbol name, an empty string,
        // the scatter buck coordinates and their summed credits, then the fixed values 0, 1 and
        // false. With a bound model but no scatter bucks it still returns a line, with no
        // coordinates, a win of 0 and an empty name.
        protected WinLineVO ConstructScatterBucksWinline()
        {
            WinLineVO scatterBucksWinline = null;
            if (_scatterBucksModel != null)
            {
                scatterBucksWinline = new WinLineVO(_scatterBucksModel.GetScatterBucksSymbolName(), string.Empty,
                    _scatterBucksModel.GetScatterBucksCoordinates(), _scatterBucksModel.GetScatterBucksTotalWin(), 0, 1, false);
            }

            return scatterBucksWinline;
        }

        // Without rollup time, or without a tiers model, the configured seconds between paylines
        // are used as given.
        protected float GetWinlineDelay()
        {
            float winlineDelay = _secondsBetweenPaylines;
            if (_useRollupTime && _winTiersModel != null)
            {
                List<WinLineVO> winLineVos =
                    _winDataProvider.GetWinLines().Where(wl => _anticipationConfigVo.anticipationConfigurations.All(ac => ac.Symbol != wl.SymbolID))
                        .ToList();
                // If every win line is an anticipation symbol the configured delay stays, which
                // also avoids dividing by zero.
                if (winLineVos.Count > 0)
                {
                    // The tier is chosen from the whole win as a multiple of bet, and its total
                    // duration is split evenly; e.g. a tier lasting 6 seconds over 3 counted lines
                    // gives 2 seconds per payline.
                    WinTiers tierForWin = _winTiersModel.GetTierForWin(_winDataProvider.GetWinAsMultipleOfBet());
                    winlineDelay = _winTiersModel.GetTotalDurationForTier(tierForWin) / winLineVos.Count;
                }
            }

            return winlineDelay;
        }
    }
}
