/*
 * Runs the presentation that highlights every winning symbol after a spin. ShowSequence starts a
 * two-second alarm, raises ShowRequested with the winning world positions and the tile size, plays
 * the WIN animation on each distinct winning tile and plays a win sound chosen by the win's
 * multiple of the bet. The sequence completes only once both the alarm has fired and every
 * requested tile animation has finished, whichever comes last. Completion raises HideRequested and
 * then Completed. With no winning coordinates it raises Completed at once, with no timer and no
 * show.
 */
using System;
using System.Linq;
using Raltero.Slots.Audio;
using Raltero.Slots.RalteroTime;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Reels.Models;
using UnityEngine;

using Zenject;

namespace Raltero.Slots.WinPresentation.Features.AllWinningSymbols
{
	public class AllWinningSymbolsPM : IAllWinningSymbolsPM, IDisposable
	{
		public event Action<Vector2[], Vector2> ShowRequested;
		public event Action HideRequested;
		public event Action Completed;

		private IWinDataProvider winDataProvider;
		private IStopwatch stopwatch;
		private ITilesGridInfoModel tilesGridInfoModel;
		private IVisibleStoppedTilesModel visibleStoppedTilesModel;
		private IAudioSources audioSources;
		private IAudioClipModel audioModel;

		/// <summary>
		/// Records that the alarm fired while tile animations were still running, so the last
		/// finished animation can complete the sequence.
		/// </summary>
		private bool timerCompletedBeforeAnimation;
		private const float TIME = 2f;
		private Alarm alarm;
		/// <summary>
		/// Both counters are reset in AnimateTiles; completion needs the completed count to reach
		/// the requested count.
		/// </summary>
		private int tileAnimationCompletedCount;
		private int tileAnimationRequestedCount;

		[Inject]
		public void Init(IWinDataProvider winDataProvider,
			IStopwatch stopwatch,
			IAudioSources audioSources,
			IAudioClipModel audioModel,
			ITilesGridInfoModel tilesGridInfoModel,
			IVisibleStoppedTilesModel visibleStoppedTilesModel)
		{
			this.audioModel = audioModel;
			this.audioSources = audioSources;
			this.winDataProvider = winDataProvider;
			this.stopwatch = stopwatch;
			this.tilesGridInfoModel = tilesGridInfoModel;
			this.visibleStoppedTilesModel = visibleStoppedTilesModel;
		}

		private void OnAlarmComplete()
		{
			CompleteSequence();
		}

		/// <summary>
		/// Called by the alarm, by Abort and by the last finished tile animation. If animations are
		/// still running it only sets the flag; for example, with 3 tiles requested and 1 done, the
		/// sequence waits for the other 2 WIN completions.
		/// </summary>
		private void CompleteSequence()
		{
			if (tileAnimationCompletedCount >= tileAnimationRequestedCount)
			{
				DestroyAlarm();
				HideRequested?.Invoke();
				Completed?.Invoke();
			}
			else
			{
				timerCompletedBeforeAnimation = true;
			}
		}

		/// <summary>
		/// The parameter shadows the event: inside the lambda, Completed is the caller's callback
		/// and this.Completed is the event. With no winning coordinates the callback runs before
		/// this method returns.
		/// </summary>
		public void ShowSequence(Action Completed)
		{
			// The callback is removed when it fires, so it only hears the completion of this sequence.
			Action handler = null;
			handler = () => { this.Completed -= handler; Completed?.Invoke(); };
			this.Completed += handler;
			this.ShowSequence();
		}

		/// <summary>
		/// Order matters: the timer is set up before the tile animations start, so a tile finishing
		/// immediately still sees a cleared timerCompletedBeforeAnimation flag.
		/// </summary>
		public void ShowSequence()
		{
			if (winDataProvider.GetWinningCoordinates().Length > 0)
			{
				SetupTimer();
				ShowRequestedPositions();
				AnimateTiles();
				PlayWinSound();
			}
			else
			{
				Completed?.Invoke();
			}
		}

		private void PlayWinSound()
		{
			AllWinningSymbolsSFX winSound;
			// Thresholds by win as a multiple of the bet: above 15 plays high, below 10 plays low,
			// and 10 to 15 inclusive plays medium; for example, 15 gives medium and 9.5 gives low.
			if (winDataProvider.GetWinAsMultipleOfBet() > 15)
			{
				winSound = AllWinningSymbolsSFX.WinSummaryHigh;
			}
			else if (winDataProvider.GetWinAsMultipleOfBet() < 10)
			{
				winSound = AllWinningSymbolsSFX.WinSummaryLow;
			}
			else
			{
				winSound = AllWinningSymbolsSFX.WinSummaryMedium;
			}
			audioSources.SoundEffects.PlayOneShot(audioModel.GetAudioClip(winSound));
		}
		
		/// <summary>
		/// Clears the field even when no alarm exists, so a later call does nothing.
		/// </summary>
		private void DestroyAlarm()
		{
			if (alarm != null)
			{
				alarm.Destroy();
			}
			alarm = null;
		}

		/// <summary>
		/// Each call requests a new alarm and subscribes to it; the previous alarm is only released
		/// through DestroyAlarm on completion.
		/// </summary>
		public void SetupTimer()
		{
			timerCompletedBeforeAnimation = false;
			alarm = stopwatch.GetTimerFor(TIME);
			alarm.OnComplete += OnAlarmComplete;
		}

		public void ShowRequestedPositions()
		{
			Vector2[] winPositions = tilesGridInfoModel.ConvertWinCoordsToWorldPositions(winDataProvider.GetWinningCoordinates());
			Vector2 tileInfo = new Vector2(tilesGridInfoModel.GetTileWidth(), tilesGridInfoModel.GetTileHeight());
			ShowRequested?.Invoke(winPositions, tileInfo);
		}

		/// <summary>
		/// Distinct stops a tile that covers several winning coordinates from being animated and
		/// counted twice. If no tiles are found, the requested count stays 0, so the alarm alone
		/// completes the sequence.
		/// </summary>
		public void AnimateTiles()
		{
			tileAnimationCompletedCount = 0;
			tileAnimationRequestedCount = 0;
			
			var tiles = visibleStoppedTilesModel.GetTilesForCoords(winDataProvider.GetWinningCoordinates()).Distinct().ToList();
			for (int i = 0; i < tiles.Count; i++)
			{
				var tile = tiles[i];
				tileAnimationRequestedCount++;
				tile.TileAnimator.Completed += OnTileAnimationCompleted;
				tile.TileAnimator.Animate(TileAnimationId.WIN);
			}
		}

		/// <summary>
		/// Other animations on the same tile are ignored and keep the handler attached; a WIN
		/// completion detaches it so each tile is counted once.
		/// </summary>
		public void OnTileAnimationCompleted(ITileView tile, string animation)
		{
			if (animation != TileAnimationId.WIN)
			{
				return;
			}

			tileAnimationCompletedCount++;
			tile.TileAnimator.Completed -= OnTileAnimationCompleted;
			// This completes only when the alarm has already fired; otherwise the alarm's own
			// CompleteSequence call finishes the sequence.
			if (tileAnimationCompletedCount == tileAnimationRequestedCount && timerCompletedBeforeAnimation)
			{
				CompleteSequence();
			}
		}

		/// <summary>
		/// Takes the same path as the alarm: if tile animations are unfinished it only sets the
		/// flag, and completion waits for the last WIN animation.
		/// </summary>
		public void Abort()
		{
			CompleteSequence();
		}

		/// <summary>
		/// Drops every subscriber so nothing outlives this container.
		/// </summary>
		public void Dispose()
		{
			ShowRequested = null;
			HideRequested = null;
			Completed = null;
		}
	}
}
