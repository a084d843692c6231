/*
 * Cycles the highlight through a spin's winning lines one at a time. StartLooping stores the lines
 * and options and shows the first line. The tile highlight presenter gets AnimateNextLine as its
 * callback, so each callback shows the next line, wrapping after the last. StopLooping clears the
 * stored lines, and that ends the chain: the next callback finds no lines and runs the stored stop
 * callback instead. The class also raises WinlineShown for each line and WinlinesCompleted on
 * stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Audio;
using Raltero.Slots.GameStates;
using Raltero.Slots.InformationPhase;
using Raltero.Slots.MessageDisplay;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Symbols;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;
using Raltero.Slots.WinPresentation.Features.WinLines;
using Raltero.Slots.WinTiersSystem;
using UnityEngine;
using Zenject;

namespace Buffalo
{
	public class ABSWinLinesAnimationLooper : IWinLinesAnimationLooper, IWinLinesAnimationLooperNotifier
	{
		private readonly ITileHighlightPresenter _tileHighlightPresenter;
		private readonly IVisibleStoppedTilesModel _visibleStoppedTilesModel;
		private readonly IPaylinesHighlightPresenter _paylinesHighlightPresenter;
		private readonly IMessageDisplayExecutor _messageDisplayExecutor;
		private readonly IWinMessagePresenter _winLineMessagePresenter;
		private readonly IWinTiersPresentation _winTiersPresentation;
		private int _currentIndex;
		private readonly IAudioSources _audioSources;
		private readonly ITileAudioProvider _tileAudioProvider;
		private readonly ISpinDataProvider _spinDataProvider;
		private readonly GameSymbolsSet _gameSymbolsSet;
		private readonly int _numberOfReels;
		/// <summary>
		/// Starts as the withAudio argument and is turned off once the first pass over the lines
		/// ends, so symbol sounds play only on that pass.
		/// </summary>
		private bool _playWinLineSFX;
		private bool _withDarkOverlay;
		private WinLineVO[] _winLineVOs;
		private bool _withIconsOnMessage;
		private bool _shouldShowMessage;
		private string _messageContainerId;
		private string _messageFormat;
		private Action _onStopComplete;
		private CoinFormat _coinFormat;
		private CoinFormat _winLineCoinFormat;
		private bool _withWaysMessageFormat;
		private string _waysMessageFormat;

		public event Action<WinLineVO> WinlineShown = vo => {};
		public event Action WinlinesCompleted = () => {};
		
		public ABSWinLinesAnimationLooper(ITileHighlightPresenter tileHighlightPresenter,
			IVisibleStoppedTilesModel visibleStoppedTilesModel,
			IAudioSources audioSources,
			ITileAudioProvider tileAudioProvider,
			ISpinDataProvider spinDataProvider,
			GameSymbolsSet gameSymbolsSet,
			[Inject(Id = "NumberOfReels")] int numberOfReels,
			[InjectOptional] IPaylinesHighlightPresenter paylinesHighlightPresenter = null,
			[InjectOptional] IMessageDisplayExecutor messageDisplayExecutor = null,
			[InjectOptional] IWinMessagePresenter winLineMessagePresenter = null,
			[InjectOptional] IWinTiersPresentation winTiersPresentation = null)
		{
			_tileHighlightPresenter = tileHighlightPresenter;
			_audioSources = audioSources;
			_tileAudioProvider = tileAudioProvider;
			_visibleStoppedTilesModel = visibleStoppedTilesModel;
			_spinDataProvider = spinDataProvider;
			_gameSymbolsSet = gameSymbolsSet;
			_numberOfReels = numberOfReels;
			_paylinesHighlightPresenter = paylinesHighlightPresenter;
			_messageDisplayExecutor = messageDisplayExecutor;
			_winLineMessagePresenter = winLineMessagePresenter;
			_winTiersPresentation = winTiersPresentation;
		}

		public void StartLooping(WinLineVO[] winLineVOs, bool withDarkOverlay,
			bool withAudio, bool shouldShowMessage = false, bool withIconsOnMessage = false,
			string messageContainerId = "", string messageFormat = "", CoinFormat coinFormat = CoinFormat.Commas,
			bool withWaysMessageFormat = false, string waysMessageFormat = "",
			CoinFormat winLineCoinFormat = CoinFormat.Commas)
		{
			_playWinLineSFX = withAudio;
			_currentIndex = 0;
			_winLineVOs = winLineVOs;
			_withDarkOverlay = withDarkOverlay;
			_shouldShowMessage = shouldShowMessage;
			_withIconsOnMessage = withIconsOnMessage;
			_messageContainerId = messageContainerId;
			_messageFormat = messageFormat;
			_coinFormat = coinFormat;
			_winLineCoinFormat = winLineCoinFormat;
			_withWaysMessageFormat = withWaysMessageFormat;
			_waysMessageFormat = waysMessageFormat;
			
			AnimateNextLine();
		}

		private void AnimateNextLine()
		{
			if (_winLineVOs == null)
			{
				// Some race condition could make the Win line looper try to animate the next line even after it gets stopped,
				// so just protecting agains that possibility here, also calling the onStopComplete callback
				var onStopComplete = _onStopComplete;
				_onStopComplete = null;
				onStopComplete?.Invoke();
				return;
			}
			var config = new TileHighlightConfigVO(_winLineVOs[_currentIndex].WinCoordinates, TileAnimation.WIN, _withDarkOverlay, true, null);
			// AnimateNextLine is handed to the presenter as its callback, and that is what keeps
			// the loop going. Apart from StartLooping, nothing else calls it.
			_tileHighlightPresenter.Start(config, AnimateNextLine);
			
			var line = _winLineVOs[_currentIndex];
			WinlineShown?.Invoke(line);
			
			if (_playWinLineSFX)
			{
				// Plays the sound of the first tile on the line whose symbol differs from the
				// line's own symbol, or the line's symbol if none differs. For example, line
				// symbol A over tiles A, B, A plays the sound for B.
				var lastSymbolId = line.SymbolID;
				foreach (var tile in _visibleStoppedTilesModel.GetTilesForCoords(line.WinCoordinates))
				{
					if (tile.SymbolId == lastSymbolId)
					{
						continue;
					}

					lastSymbolId = tile.SymbolId;
					break;
				}

				_audioSources.SoundEffects.PlayOneShot(_tileAudioProvider.GetAudioForSymbol(lastSymbolId));
			}

			if (_paylinesHighlightPresenter != null)
			{
				_paylinesHighlightPresenter.HideAll();
				_paylinesHighlightPresenter.ShowWinline(line, _winLineCoinFormat);
			}
			
			// The win-tiers presentation is optional; when it is not bound, the message
			// presenter shows every line.
			if (_winLineMessagePresenter != null && (_winTiersPresentation == null || !_winTiersPresentation.IsShowingWin))
			{
				// When a win-tiers presentation is bound and currently showing a win, the per-line
				// message is skipped for this line.
				_winLineMessagePresenter.Show(line);
			}

			if (_shouldShowMessage)
			{
				var messageFormat = "";
				var ways = CalculateWays(line);
				
				// The ways format is used only when it is enabled and more than one way results. A
				// line with exactly 1 way uses the plain format.
				if (_withWaysMessageFormat && ways > 1)
				{
					messageFormat = _waysMessageFormat;
				}
				else
				{
					messageFormat = _messageFormat;
				}
				
				var text = string.Format(
					messageFormat, 
					FormattingTools.FormatCoins(line.WinValue, _coinFormat),
					line.PaylineID,
					ways);
				
				if (_withIconsOnMessage)
				{
					// For symbol S the text is rebuilt with the ways format regardless of the ways
					// setting. Here {2} becomes the number of S symbols across the whole reel grid
					// from the spin data, not the ways product, and a single S icon is shown.
					if (line.SymbolID == "S")
					{
						messageFormat = _waysMessageFormat;
						
						int coincidences = _spinDataProvider.GetReelGridSymbols().SelectMany(x => x).Count(x => x == line.SymbolID); 
						
						text = string.Format(
							messageFormat, 
							FormattingTools.FormatCoins(line.WinValue, _coinFormat),
							line.PaylineID,
							coincidences);
						_messageDisplayExecutor.ShowWithIcons(text, _messageContainerId, new List<string>() { "S" });
					}
					else
					{
						// Shows one icon of the line's symbol per distinct reel touched by the
						// line. For example, coordinates on reels 0, 1, 1 and 2 give three keys
						// and so three icons.
						var lookUp = line.WinCoordinates.ToLookup(x => x.x, y => y.y);
						var icons = Enumerable.Range(0, lookUp.Count).Select(x => line.SymbolID).ToList();
						_messageDisplayExecutor.ShowWithIcons(text, _messageContainerId, icons);
					}
				}
				else
				{
					_messageDisplayExecutor.Show(text, _messageContainerId);
				}
			}
			AdvanceIndex();
		}
		
		private void AdvanceIndex()
		{
			_currentIndex++;
			// After the last line the index wraps to 0 and audio is switched off. With 3 lines the
			// order is 0, 1, 2, then 0, 1, 2 with no sound.
			if (_currentIndex >= _winLineVOs.Length)
			{
				_currentIndex = 0;
				_playWinLineSFX = false;
			}
		}
		
		/// <summary>
		/// Sums symbol values per reel, using Value in the base game and BonusValue in any other
		/// mode, then multiplies the non-zero reel sums. Example with every symbol worth 1: reels
		/// 0, 1, 1, 2 give sums 1, 2, 1, so 2 ways. If every sum is zero, the result is 1.
		/// </summary>
		private int CalculateWays(WinLineVO winLine)
		{
			var values = new int[_numberOfReels];
			var ways = 1;
            
			foreach (var winLineCoordinate in winLine.WinCoordinates)
			{
				var tile = _visibleStoppedTilesModel.GetTileForCoord(winLineCoordinate);

				if (_spinDataProvider.GameState == GameModeEnum.BASEGAME.ToString())
				{
					values[(int)winLineCoordinate.x] += _gameSymbolsSet.SymbolsMap[tile.SymbolId].Value;	
				}
				else
				{
					values[(int)winLineCoordinate.x] += _gameSymbolsSet.SymbolsMap[tile.SymbolId].BonusValue;
				}
			}
			
			foreach (var value in values)
			{
				if (value > 0)
				{
					ways *= value;
				}
			}
			
			return ways;
		}

		public void StopLooping(Action onStopComplete)
		{
			// WinlinesCompleted is raised on every call, even when the loop is already stopped, so
			// subscribers can receive it more than once.
			WinlinesCompleted?.Invoke();
			
			if (_winLineVOs == null)
			{
				// If looping has already been stopped, we can stop here
				onStopComplete?.Invoke();
				return;
			}

			// The caller's onStopComplete is not run here. Instead, AnimateNextLine runs it the
			// next time the tile highlight presenter invokes its callback and finds the lines
			// cleared.
			_winLineVOs = null;

			_playWinLineSFX = false;
			_onStopComplete = onStopComplete;
			_tileHighlightPresenter.Stop();
			if (_paylinesHighlightPresenter != null)
			{
				_paylinesHighlightPresenter.HideAll();
			}
			
			if (_winLineMessagePresenter != null)
			{
				_winLineMessagePresenter.Hide();
			}
		}
	}
}
