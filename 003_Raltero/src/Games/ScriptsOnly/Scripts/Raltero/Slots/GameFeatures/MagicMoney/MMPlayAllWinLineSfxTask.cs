/*
 * Plays one symbol sound effect for the current win lines, then completes at once without waiting
 * for the clip to end. When Execute runs, it reads the win lines, picks the highest-paying line
 * whose symbol appears in a comma-separated priority list, and plays that symbol's clip on the
 * shared symbols audio source. If the task is skippable, the win sequence's skip event stops that
 * same audio source. The priority list is split once in the constructor, and every Execute call
 * reuses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Audio;
using Raltero.Slots.CointainerShow;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Tiles;
using Raltero.Slots.WinPresentation.Features.ScatterBucks.Model;
using Raltero.Slots.WinSequence;
using UnityEngine;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    [SPKTask("MMPlayAllWinLineSfxTask", Description =
        "Will play the sound configured for the symbol of the highest paying winline. If PrioritySymbolId is set, will play the sound of that symbol instead if present in the reels.")]
    [SPKParameter("PrioritySymbolId", typeof(string), Index = 0)]
    [SPKParameter("Skipable", typeof(bool), Index = 1)]
    [SPKParameter("ScatterBucks", typeof(bool), Index = 2)]
    [SPKParameter("MaxWin", typeof(bool), Index = 3)]
    public class MMPlayAllWinLineSfxTask : AbstractTask
    {
        private readonly IWinDataProvider _winDataProvider;
        private readonly bool _scatterBucks;
        private readonly bool _maxWin;
        private readonly IAudioSources _audioSources;
        private readonly ITileAudioProvider _tileAudioProvider;
        private readonly IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private readonly ITileView _scatterTile;
        private readonly string _prioritySymbolId;
        private readonly IScatterBucksModel _scatterBucksModel;
        private readonly IWinSequenceModel _winSequenceModel;
        /// <summary>
        /// Priority symbol IDs split on commas without trimming, so "A, B" yields "A" and " B", and
        /// " B" never matches a symbol "B".
        /// </summary>
        private List<string> _pSymbolList;

        public MMPlayAllWinLineSfxTask(string prioritySymbolId, bool skipable, bool scatterBucks, bool maxWin,
            IWinDataProvider winDataProvider, IAudioSources audiosources, ITileAudioProvider tileAudioProvider,
            IVisibleStoppedTilesModel visibleStoppedTilesModel, IWinSequenceModel winSequenceModel,
            [InjectOptional] IScatterBucksModel scatterBucksModel = null)
        {
            _prioritySymbolId = prioritySymbolId;
            _scatterBucks = scatterBucks;
            _maxWin = maxWin;
            _audioSources = audiosources;
            _winDataProvider = winDataProvider;
            _tileAudioProvider = tileAudioProvider;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
            _winSequenceModel = winSequenceModel;
            _scatterBucksModel = scatterBucksModel;
            // The OnSkip handler stays subscribed for as long as the win sequence model holds this
            // task.
            if (skipable)
            {
                _winSequenceModel.SkipEvent += OnSkip;
            }
            // prioritySymbolId must be non-null here, because Split is called on it directly.
            _pSymbolList = _prioritySymbolId.Split(',').ToList();
        }

        /// <summary>
        /// Stops the whole SymbolsSFX source, which cuts any clip playing on it, not only the one
        /// this task started.
        /// </summary>
        private void OnSkip(global::Raltero.Slots.WinSequence.Skip.SkipWinSequenceBehaviour skipWinSequenceBehaviour)
        {
            _audioSources.SymbolsSFX.Stop();
        }

        public override void Execute()
        {
            WinLineVO[] winLines = _winDataProvider.GetWinLines();

            // A null list completes with no sound; an empty array passes through the loop below
            // and also completes silently.
            if (winLines == null)
            {
                Complete();
                return;
            }

            var winLineVo = winLines != null && winLines.Length > 0 ? winLines[0] : null;
            
            if (winLines != null && winLines.Length > 0 && _maxWin)
            {
                var line = GetWinLineVoWithMaxWin(winLines);
            }
            
            string targetSymbolId = null;
            // The maximum starts at 0, so only lines with a positive WinValue can be chosen, and
            // the strict > keeps the earlier of equal wins. Example: with priorities "A,B" and
            // lines A=50, C=200, B=120, C is skipped as not listed and B wins with 120.
            long maxWinValue = 0;
                
            foreach (var line in winLines)
            {
                if (_pSymbolList.Contains(line.SymbolID) && line.WinValue > maxWinValue)
                {
                    maxWinValue = line.WinValue;
                    targetSymbolId = line.SymbolID;
                }
            }
            
            if (!string.IsNullOrEmpty(targetSymbolId))
            {
                // The clip comes from the tile audio provider by symbol ID; PlayOneShot lets it
                // overlap any clip already on the source.
                var audioClip = _tileAudioProvider.GetAudioForSymbol(targetSymbolId);
                _audioSources.SymbolsSFX.PlayOneShot(audioClip);
            }
            
            Complete();
        }

        /// <summary>
        /// Compares tile symbols with the whole unsplit _prioritySymbolId string, so a comma list
        /// such as "A,B" only matches a tile whose SymbolId is literally "A,B".
        /// </summary>
        private bool ShouldPlayPrioritySymbolSound(WinLineVO line)
        {
            return !string.IsNullOrEmpty(_prioritySymbolId) &&
                   _visibleStoppedTilesModel.GetTilesForCoords(line.WinCoordinates).Any(x => x.SymbolId == _prioritySymbolId);
        }

        /// <summary>
        /// Returns the line with the highest WinValue, keeping the earliest line on ties because
        /// the comparison is strict, and returns null for a null or empty sequence.
        /// </summary>
        private static WinLineVO GetWinLineVoWithMaxWin(IEnumerable<WinLineVO> winLines)
        {
            WinLineVO maxWinLine = null;
            if (winLines != null)
            {
                foreach (var line in winLines)
                {
                    if (maxWinLine == null || maxWinLine.WinValue < line.WinValue)
                    {
                        maxWinLine = line;
                    }
                }
            }

            return maxWinLine;
        }
    }
}
