/*
 * Starts the looping win-line presentation for a spin, combining ordinary pay lines with a built
 * line for the Dond mini-game coins. Execute gathers the provider's win lines, then adds one line
 * covering every visible tile with the configured bonus symbol when the spin carries Dond game
 * data. It hands the combined array and the configured options to the looper. The task completes
 * right after starting the loop rather than waiting for it to end.
 */
using System.Collections.Generic;
using Raltero.Slots.GameFeatures.Dond.Models;
using Raltero.Slots.GameFeatures.Dond.SpinService;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.InformationPhase;
using Raltero.Slots.Reels.Controllers;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Tiles;
using Raltero.Slots.Utils;
using Raltero.Utils.Extensions;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
	[SPKTask("DONDStartLoopingWinLines", Description = "For the message format {0}=CoinsWon")]
	[SPKParameter("BonusSymbolID", typeof(string), Index = 0)]
	[SPKParameter("WithAudio", typeof(bool), Index = 1)]
	[SPKParameter("WithDarkOverlay", typeof(bool), Index = 2)]
	[SPKParameter("ShouldShowMessage", typeof(bool), Index = 3)]
	[SPKParameter("MessageContainerId", typeof(string), Index = 4)]
	[SPKParameter("MessageFormat (eg. pays {0})", typeof(string), Index = 5)]
	[SPKParameter("Coins Format", typeof(CoinFormat), Index = 6)]
	public class DONDStartLoopingWinLinesTask : AbstractTask
	{
		private readonly string _symbolID;
		private readonly bool _withAudio;
		private readonly bool _withDarkOverlay;
		private readonly bool _shouldShowMessage;
		private readonly string _messageContainerId;
		private readonly string _messageFormat;
		private readonly CoinFormat _coinFormat;
		private readonly DondClaimModel _claimModel;
		private readonly WinDataProvider _winDataProvider;
		private readonly ISpinDataProvider _spinDataProvider;
		private readonly IVisibleStoppedTilesModel _visibleTilesModel;
		private readonly IWinLinesAnimationLooper _winLinesAnimationLooper;

		public DONDStartLoopingWinLinesTask(string symbolID, bool withDarkOverlay, bool withAudio, bool shouldShowMessage, string messageContainerId, string messageFormat,
			CoinFormat coinFormat,DondClaimModel claimModel, WinDataProvider winDataProvider, ISpinDataProvider spinDataProvider, IVisibleStoppedTilesModel visibleTilesModel, IWinLinesAnimationLooper winLinesAnimationLooper)
		{
			_symbolID = symbolID;
			_withAudio = withDarkOverlay;
			_coinFormat = coinFormat;
			_claimModel = claimModel;
			_messageFormat = messageFormat;
			_winDataProvider = winDataProvider;
			_withDarkOverlay = withAudio;
			_spinDataProvider = spinDataProvider;
			_visibleTilesModel = visibleTilesModel;
			_shouldShowMessage = shouldShowMessage;
			_messageContainerId = messageContainerId;
			_winLinesAnimationLooper = winLinesAnimationLooper;
		}

		public override void Execute()
		{
			// Collects lines from both sources; the list stays empty when there is neither a
			// normal win nor a mini-game line.
			var winLines = new List<WinLineVO>();
			// Get normal win lines
			if (_winDataProvider.HasWin())
			{
				winLines.AddRange(_winDataProvider.GetWinLines());
			}
			// Build win line from mini game coins
			if (_spinDataProvider.CurrentSpinResult.GameSpecificValues[DondSpinValueEnum.dondGame.ToString()] != null)
			{
				// The mini-game line spans every visible bonus-symbol tile and uses the claim
				// model's current amount as its win. If no such tiles are visible, no line is
				// added.
				var coords = _visibleTilesModel.GetCoordsForTilesWithSymbolID(_symbolID).ToArray();
				if (coords != null && coords.Length > 0)
				{
					var winLineVO = new WinLineVO(_symbolID, _symbolID, coords,
						_claimModel.Peek(), 0, 1, false);
					winLines.Add(winLineVO);
				}
			}

			if (winLines.Count > 0)
			{
				// The looper is started only when at least one line exists.
				_winLinesAnimationLooper.StartLooping(winLines.ToArray(), _withDarkOverlay, _withAudio, _shouldShowMessage, false, _messageContainerId, _messageFormat, _coinFormat, false, "", CoinFormat.Commas);
			}
			// Complete is called whether or not looping started, so later tasks run while the
			// lines keep animating.
			Complete();
		}
	}
}
