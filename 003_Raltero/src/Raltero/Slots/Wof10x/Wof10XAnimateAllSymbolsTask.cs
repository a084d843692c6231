/*
 * Sequence task that plays the win animation on every winning tile at once and, if a payline
 * highlighter is bound, draws all win lines. It reads coordinates and lines from the game's win
 * data provider. The tile highlight presenter drives completion through its callback. A skip stops
 * the highlight and hides the lines. The callback unsubscribes from skip events, hides the lines
 * and completes.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Tiles.Models;
using Raltero.Slots.Tiles.Views;
using Raltero.Slots.Utils;
using Raltero.Slots.WinPresentation.Features.WinLines;
using Raltero.Slots.WinSequence;
using System;
using UnityEngine;
using Zenject;
using Assets.Scripts.Raltero.Slots.WinPresentation.Features.BigWin;
using Raltero.Slots.Tiles.Factories;
using Assets.Scripts.Raltero.Slots.Sequences;
using Raltero.Slots.WinSequence.Skip;

namespace Raltero.Slots.Wof10x
{
    [SPKTask("Wof10XAnimateAllSymbolsTask")]
    [SPKParameter("WithDarkOverlay", typeof(bool), Index = 0)]
    [SPKParameter("Coins Format", typeof(CoinFormat), Index = 1)]
    [SPKParameter("Fire And Forget", typeof(bool), Index = 2)]
    public class Wof10XAnimateAllSymbolsTask : Raltero.Slots.WinPresentation.Features.WinLines.AnimateAllSymbolsTask
    {
        private ITileHighlightPresenter _tileHighlightPresenter;
        private IPaylinesHighlightPresenter _winlineHighlightPresenter;
        private bool _withDarkOverlay;
        private Wof10XWinDataProvider _winDataProvider;
        private CoinFormat _coinFormat;
        private IWinSequenceModel _winSequenceModel;
        private bool _fireAndForget;

        /// <summary>
        /// Zenject method injection: the three settings come from the sequence parameters, and the
        /// payline highlighter is optional, so a null value disables all win line drawing.
        /// </summary>
        [Inject]
        public void Init(
            bool withDarkOverlay,
            CoinFormat coinFormat,
            bool fireAndForget,
            ITileHighlightPresenter tileHighlightPresenter,
            Wof10XWinDataProvider winDataProvider,
            IWinSequenceModel winSequenceModel,
            [InjectOptional] IPaylinesHighlightPresenter winlineHighlightPresenter = null)
        {
            _tileHighlightPresenter = tileHighlightPresenter;
            _winlineHighlightPresenter = winlineHighlightPresenter;
            _winDataProvider = winDataProvider;
            _withDarkOverlay = withDarkOverlay;
            _coinFormat = coinFormat;
            _winSequenceModel = winSequenceModel;
            _fireAndForget = fireAndForget;
        }

        public override void Execute()
        {
            UnityEngine.Debug.LogError("Wof10XAnimateAllSymbolsTask Execute \n" + UnityEngine.StackTraceUtility.ExtractStackTrace());

            if (_winlineHighlightPresenter != null)
            {
                // Lines from an earlier presentation are hidden before the current spin's lines
                // are shown.
                _winlineHighlightPresenter.HideAll();
                _winlineHighlightPresenter.ShowWinlines(_winDataProvider.GetWinLines(), _coinFormat);
                UnityEngine.Debug.LogError("AnimateAllSymbolsTask ShowWinlines \n" + UnityEngine.StackTraceUtility.ExtractStackTrace());
            }

            // Subscribed before the highlight starts, so a skip during the animation reaches this
            // task.
            _winSequenceModel.SkipEvent += OnSkipWinSequence;
            UnityEngine.Debug.LogError($"Wof10XAnimateAllSymbolsTask {_winDataProvider.GetType()}\n" + UnityEngine.StackTraceUtility.ExtractStackTrace());

            var tileHighlightConfigVO = new TileHighlightConfigVO(
                _winDataProvider.GetWinningCoordinates(),
                TileAnimation.WIN,
                _withDarkOverlay,
                true,
                null);

            // Set after construction because the config constructor does not take this flag.
            tileHighlightConfigVO.fireAndForget = _fireAndForget;

            // Completion comes only through this callback. A skip stops the highlight, but the
            // task itself completes only when the presenter calls back.
            _tileHighlightPresenter.Start(tileHighlightConfigVO, CleanUpEventsAndComplete);
        }

        public void OnSkipWinSequence(SkipWinSequenceBehaviour skipWinSequenceBehaviour)
        {
            UnityEngine.Debug.LogError("Wof10XAnimateAllSymbolsTask OnSkipWinSequence \n" + UnityEngine.StackTraceUtility.ExtractStackTrace());

            _tileHighlightPresenter.Stop();

            if (_winlineHighlightPresenter != null)
            {
                _winlineHighlightPresenter.HideAll();
            }
        }

        /// <summary>
        /// Unsubscribing first stops a later skip from stopping a highlight this finished task no
        /// longer owns.
        /// </summary>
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
