/*
 * Picks and plays one symbol sound for the current win, like the general win line SFX task, with
 * an extra renaming step before the clip lookup. A win line is chosen (the first, or the highest
 * paying with MaxWin). Its symbol may be replaced by a priority symbol found on its tiles or by
 * the scatter bucks symbol, and the result plays once on the symbols SFX source. With Skipable
 * set, skipping the win sequence stops that source; the task completes without waiting for the
 * sound.
 */
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Tiles;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.WinPresentation.Features.ScatterBucks.Model;
using Raltero.Slots.WinSequence;
using Raltero.Slots.WinSequence.Skip;
using Zenject;

namespace Raltero.Slots.Audio.Tasks
{

        [SPKTask("Wof10XPlayAllSymbolSfxTask", 
            Description = "Will play the sound configured for the symbol of the highest paying winline. " +
                          "If PrioritySymbolId is set, will play the sound of that symbol instead if present in the reels.")]
        [SPKParameter("PrioritySymbolId", typeof(string), Index = 0)]
        [SPKParameter("Skipable", typeof(bool), Index = 1)]
        [SPKParameter("ScatterBucks", typeof(bool), Index = 2)]
        [SPKParameter("MaxWin", typeof(bool), Index = 3)]
        public class Wof10XPlayAllSymbolSfxTask : AbstractTask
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

            public Wof10XPlayAllSymbolSfxTask(string prioritySymbolId, bool skipable, bool scatterBucks, bool maxWin, IWinDataProvider winDataProvider,
                IAudioSources audiosources, ITileAudioProvider tileAudioProvider, 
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
                
                // The skip handler stops the whole SymbolsSFX source, so any other one-shot on it
                // ends too.
                if (skipable) { _winSequenceModel.SkipEvent += OnSkip; }
            }
            
            private void OnSkip(SkipWinSequenceBehaviour skipWinSequenceBehaviour)
            {
                _audioSources.SymbolsSFX.Stop(); // Stop one-shot sound effect on skip
            }

            public override void Execute()
            {
                var winLines = _winDataProvider.GetWinLines();
                var line = winLines != null && winLines.Length > 0 ? winLines[0] : null;                                // Defaults to line[0] 
                var maxWinLine = winLines != null && winLines.Length > 0 && _maxWin ? GetWinLineVoWithMaxWin(winLines) : null;     // Returns the winLine with the max win byt searchng
                
                string symbol = null;
                // Example: values 10, 40, 25 pick the 40 line with MaxWin and the 10 line
                // otherwise; no win lines leave both the line and the symbol null.
                var targetLine = _maxWin && maxWinLine != null ? maxWinLine : line;

                if (targetLine != null)
                {
                    // The priority symbol is used only when it is set and found on a tile at the
                    // chosen line's coordinates.
                    symbol = ShouldPlayPrioritySymbolSound(targetLine) ? _prioritySymbolId : targetLine.SymbolID; 
                }

                if (_scatterBucks && _scatterBucksModel != null)
                {
                    // targetLine cannot be null in the right-hand test, since symbol is non-empty
                    // only when it came from targetLine. Example: with MaxWin, a line win of 40
                    // under a scatter bucks total of 60 switches to the scatter bucks symbol if
                    // that name is non-empty.
                    if (string.IsNullOrEmpty(symbol) || (_maxWin && targetLine.WinValue < _scatterBucksModel.GetScatterBucksTotalWin()))
                    {
                        string scatterBucksSymbol = _scatterBucksModel.GetScatterBucksSymbolName();
                        if (!string.IsNullOrEmpty(scatterBucksSymbol))
                        {
                            symbol = scatterBucksSymbol;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(symbol))
                {
                    // The renaming runs after all substitutions, so it also applies to priority
                    // and scatter bucks symbols. Example: "1" becomes "1-Bar", "5" becomes
                    // "5-Bar", and "ANYBAR" also maps to "5-Bar"; any other ID passes through
                    // unchanged, and the result is the key used for the clip lookup.
                    if (symbol == "1" || symbol == "5")
                    {
                        symbol += "-Bar";
                    }
                    
                    if (symbol == "ANYBAR")
                    {
                        symbol = "5-Bar";
                    }
                    
                    var clip = _tileAudioProvider.GetAudioForSymbol(symbol);
                    
                    
                    _audioSources.SymbolsSFX.PlayOneShot(clip);
                }

                Complete();
            }

            /// <summary>
            /// Only tiles at the line's win coordinates are checked against the priority symbol.
            /// </summary>
            private bool ShouldPlayPrioritySymbolSound(WinLineVO line)
            {
                return !string.IsNullOrEmpty(_prioritySymbolId)
                       && _visibleStoppedTilesModel.GetTilesForCoords(line.WinCoordinates).Any(x => x.SymbolId == _prioritySymbolId);
            }

            /// <summary>
            /// Gets the win line vo with max win. (If not found it will return null)
            /// </summary>
            /// <param name="winLines">Win lines.</param>
            private static WinLineVO GetWinLineVoWithMaxWin(IEnumerable<WinLineVO> winLines)
            {
                // The comparison is strict, so ties keep the earliest line; null input returns
                // null.
                WinLineVO resultLine = null;
                if (winLines != null)
                {
                    foreach (var line in winLines)
                    {
                        if (resultLine == null || resultLine.WinValue < line.WinValue)
                        {
                            resultLine = line;
                        }
                    }
                }
                return resultLine;
            }
        }
}
