/*
 * Sequence task that highlights the winning tiles and win lines of the current spin. When the spin
 * result carries a dondGame value, it also highlights the visible tiles showing the minigame
 * symbol. It first collects tile coordinates and WinLineVO entries, then shows the lines through
 * the optional paylines presenter. Next it subscribes to the skip event and starts the tile
 * highlight. The highlight's completion callback removes the subscription, hides the lines and
 * completes the task. A skip only stops the highlight and hides the lines.
 */
using Raltero.Slots.GameFeatures.Dond.Config;
using Raltero.Slots.GameFeatures.Dond.Models;
using Raltero.Slots.GameFeatures.Dond.SpinService;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.GameStates.UtilityTasks.StateControl;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Presenters;
using Raltero.Slots.Sequences;
using Raltero.Slots.Sequences.Conditionals;
using Raltero.Slots.Services;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;
using Raltero.Slots.WinPresentation.Features.TorchIndicator;
using Raltero.Slots.WinPresentation.Features.WinLines;
using Raltero.Slots.WinSequence;
using Raltero.Slots.WinSequence.Skip;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace RALTERO.Slots.Dond.Tasks
{
    /// <summary>
    /// Animate all winning symbols.
    /// </summary>

    [SPKTask("DONDAnimateAllWinningSymbols")]
    [SPKParameter("With Dark Overlay?", typeof(bool), Index = 0)]
    [SPKParameter("Coins Format", typeof(CoinFormat), Index = 1)]
    [SPKParameter("Fire And Forget?", typeof(bool), Index = 2)]
    [SPKParameter("MiniGame Symbol", typeof(string), Index = 3)]
    [SPKParameter("Only MiniGame Symbols?", typeof(bool), Index = 4)]
    public class DONDAnimateAllWinningSymbolsTask : AbstractTask
    {
        /// <summary>
        /// Symbol id used to find minigame tiles and to name the extra win line built for them.
        /// </summary>
        private string _miniGameSymbol;
        /// <summary>
        /// When true, regular wins are left out and only minigame symbols are highlighted.
        /// </summary>
        private bool _onlyMiniGameSymbols;

        private readonly bool _fireAndForget;
        private readonly bool _withDarkOverlay;
        private readonly WinDataProvider _winDataProvider;
        private readonly IWinSequenceModel _winSequenceModel;
        private readonly ISpinDataProvider _spinDataProvider;
        private readonly CoinFormat _coinFormat;
        private readonly DondConfig _config;
        private readonly DondClaimModel _claimModel;
        private readonly IVisibleStoppedTilesModel _visibleTilesModel;
        private readonly ITileHighlightPresenter _tileHighlightPresenter;
        private readonly IPaylinesHighlightPresenter _winlineHighlightPresenter;

        /// <summary>
        /// The first five parameters map to the SPKParameter indices 0 to 4, in the same order. The
        /// remaining parameters are injected. The paylines presenter is optional and null when it
        /// is not bound, and every use of it is null-checked.
        /// </summary>
        public DONDAnimateAllWinningSymbolsTask(bool withDarkOverlay,
            CoinFormat coinFormat,
            bool fireAndForget,
            string miniGameSymbol,
            bool onlyMiniGameSymbols,
            DondConfig config,
            DondClaimModel claimModel,
            WinDataProvider winDataProvider,
            ISpinDataProvider spinDataProvider,
            IWinSequenceModel winSequenceModel,
            IVisibleStoppedTilesModel visibleTilesModel,
            ITileHighlightPresenter tileHighlightPresenter,
            [InjectOptional] IPaylinesHighlightPresenter winlineHighlightPresenter = null)
        {
            _config = config;
            _claimModel = claimModel;
            _coinFormat = coinFormat;
            _fireAndForget = fireAndForget;
            _miniGameSymbol = miniGameSymbol;
            _withDarkOverlay = withDarkOverlay;
            _winDataProvider = winDataProvider;
            _spinDataProvider = spinDataProvider;
            _winSequenceModel = winSequenceModel;
            _visibleTilesModel = visibleTilesModel;
            _onlyMiniGameSymbols = onlyMiniGameSymbols;
            _tileHighlightPresenter = tileHighlightPresenter;
            _winlineHighlightPresenter = winlineHighlightPresenter;
        }

        public override void Execute()
        {
            List<Vector2> coordinatesOfTileHighlight = new List<Vector2>();
            List<WinLineVO> winLinesToHighlight = new List<WinLineVO>();

            // Add win lines
            if (!_onlyMiniGameSymbols && _winDataProvider.HasWin())
            {
                // Regular win lines and their coordinates are added only when there is a win and
                // minigame-only mode is off.
                winLinesToHighlight.AddRange(_winDataProvider.GetWinLines());

                coordinatesOfTileHighlight.AddRange(_winDataProvider.GetWinningCoordinates());
            }
            // Add Mini Game Coins
            if (_spinDataProvider.CurrentSpinResult.GameSpecificValues[DondSpinValueEnum.dondGame.ToString()] != null)
            {
                // Collects every visible tile showing the minigame symbol. These coordinates are
                // appended after any regular winning coordinates, so the two sets are not merged
                // or de-duplicated.
                Vector2[] miniGameSymbolCoords = _visibleTilesModel.GetCoordsForTilesWithSymbolID(_miniGameSymbol).ToArray();

                coordinatesOfTileHighlight.AddRange(miniGameSymbolCoords);

                if (_winlineHighlightPresenter != null)
                {
                    // A win line built from the minigame symbol, its coordinates and
                    // _claimModel.Peek(), so the minigame tiles are shown as a line alongside the
                    // real paylines. It is added only when a presenter exists to show it.
                    WinLineVO winnings = new WinLineVO(_miniGameSymbol, _miniGameSymbol, miniGameSymbolCoords, _claimModel.Peek(), 0, 1, false);
                    winLinesToHighlight.Add(winnings);
                }
            }

            if (_winlineHighlightPresenter != null)
            {
                // HideAll runs before ShowWinlines so that lines left from an earlier presentation
                // are cleared and only this spin's lines are shown.
                _winlineHighlightPresenter.HideAll();
                _winlineHighlightPresenter.ShowWinlines(winLinesToHighlight, _coinFormat);
            }

            // Subscribed before Start so that a skip during the highlight reaches
            // OnSkipWinSequence. CleanUpEventsAndComplete is the only place it is removed.
            _winSequenceModel.SkipEvent += OnSkipWinSequence;
            // Plays the WIN tile animation on every collected coordinate. It uses the dark overlay
            // setting and the line-win sound from DondConfig, with fireAndForget copied from the
            // task parameter.
            var config = new TileHighlightConfigVO(coordinatesOfTileHighlight.ToArray(), TileAnimation.WIN, true, _withDarkOverlay, _config.PlayLineWinSFX().Audio)
            {
                fireAndForget = _fireAndForget
            };

            // CleanUpEventsAndComplete is the completion callback and the only route to Complete.
            _tileHighlightPresenter.Start(config, CleanUpEventsAndComplete);
        }

        /// <summary>
        /// Handles a skip by stopping the highlight and hiding the lines. It neither unsubscribes
        /// nor completes the task; both are left to CleanUpEventsAndComplete.
        /// </summary>
        public void OnSkipWinSequence(SkipWinSequenceBehaviour skipWinSequenceBehaviour)
        {
            _tileHighlightPresenter.Stop();

            if (_winlineHighlightPresenter != null)
            {
                _winlineHighlightPresenter.HideAll();
            }
        }

        private void CleanUpEventsAndComplete()
        {
            _winSequenceModel.SkipEvent -= OnSkipWinSequence;

            if (_winlineHighlightPresenter != null)
            {
                _winlineHighlightPresenter.HideAll();
            }
            Complete();
        }
    }
}
