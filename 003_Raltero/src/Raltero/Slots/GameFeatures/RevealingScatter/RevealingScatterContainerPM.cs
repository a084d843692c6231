/*
 * Presentation model that sequences the revealing-scatter feature through events that a view
 * answers. ShowScattersFromPosition hides the given tiles and raises MoveScatterFromPosition once
 * per tile with 1-based indexes. It also stores the spin and multiplier amounts for
 * ScattersInPosition, which the view calls later. That call hooks the ticker and schedules three
 * timed reveals, and each timer raises RevealScatter. ScattersCompleted unhooks the ticker and
 * raises Completed. All timers advance only while the ticker subscription is active.
 */
using System;
using System.Collections.Generic;
using Between.Unity;
using Raltero.Slots.Animation;
using Raltero.Slots.Tiles;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.RevealingScatter
{
	public class RevealingScatterContainerPM : IRevealingScatterExecutor, IRevealingScatterContainerPM, IDisposable
	{
		public event Action Completed;
		public event Action<Vector2, int> MoveScatterFromPosition;
		public event Action<int, ScatterInfo> RevealScatter;
		
		private RevealingScatterVO revealingScatterVO;
		private ITicker ticker;

		private int multiplierAmount;
		private int freespinsAmount;
		
		/// <summary>
		/// Pairs a pending timer with the reveal it fires. It is removed from the list by value
		/// equality, which compares its fields, including the tween reference.
		/// </summary>
		private struct Delay
		{
			public ScatterInfo scatterInfo;
			public TimerTween tween;
			public int reelIndex;
		}

		/// <summary>
		/// Pending reveals; each entry is removed when its timer completes.
		/// </summary>
		List<Delay> revealScatterDelays = new List<Delay>();
		private List<ITileView> scatterTiles;

		[Inject]
		public void Initialize(RevealingScatterVO revealingScatterVO, ITicker ticker)
		{
			this.revealingScatterVO = revealingScatterVO;
			this.ticker = ticker;
		}
		
		public void ShowScattersFromPosition(List<ITileView> scatterTiles, int freespinsAmount, int multiplierAmount)
		{
			this.freespinsAmount = freespinsAmount;
			this.multiplierAmount = multiplierAmount;
			this.scatterTiles = scatterTiles;
			// Indexes start at 1. The view keys its scatters by these numbers and reads index 1
			// and index 2 specifically.
			int count = 1;
			foreach (var scatterTile in scatterTiles)
			{
				scatterTile.Visible(false);
				MoveScatterFromPosition?.Invoke(scatterTile.GlobalPosition, count);
				count++;
			}
		}
		
		public void ScattersInPosition()
		{
			// The ticker is hooked before scheduling, so the first reveal, which has zero delay,
			// fires on the next tick.
			ticker.SecondsTicked += OnTickerUpdated;
			List<ScatterInfo> scattersInfo = GenerateScatterInfo(freespinsAmount, multiplierAmount);

			for (int i = 0; i < scattersInfo.Count; i++)
			{
				ScatterInfo scatterInfo = scattersInfo[i];
				// Reveal i waits i times DelayBetweenReveal and uses index i + 1. With a delay of
				// 0.5, the three reveals fire at 0, 0.5 and 1.0 seconds for indexes 1, 2 and 3.
				// There are always three, whatever the tile count.
				ScheduleScatterReveal(scatterInfo, i * revealingScatterVO.DelayBetweenReveal, i + 1);
			}
		}

		private void ScheduleScatterReveal(ScatterInfo scatterInfo, float delay, int reelIndex)
		{
			TimerTween tween = new TimerTween(delay);
			Delay viewDelay = new Delay
			{
				scatterInfo = scatterInfo,
				tween = tween,
				reelIndex = reelIndex
			};
			revealScatterDelays.Add(viewDelay);

			// The lambda captures this copy of the struct, so the completion removes exactly the
			// entry added above.
			tween.Completed += (float remainingTime) => { OnAlarmComplete(viewDelay); };
		}
		
		private void OnAlarmComplete(Delay viewDelay)
		{
			revealScatterDelays.Remove(viewDelay);
			RevealScatter?.Invoke(viewDelay.reelIndex, viewDelay.scatterInfo);
		}

		private void OnTickerUpdated(float timeElapsed)
		{
			// The loop runs over a copy because OnAlarmComplete removes entries during Update.
			// Enumerating the live list would throw.
			foreach (Delay delay in new List<Delay>(revealScatterDelays))
			{
				delay.tween.Update(timeElapsed);
			}
		}

		/// <summary>
		/// Always returns three entries: one multiplier entry and two spin entries. The two spin
		/// amounts sum to freespinsAwarded.
		/// </summary>
		private List<ScatterInfo> GenerateScatterInfo(int freespinsAwarded, int multiplier)
		{
			List<ScatterInfo> scatterInfos = new List<ScatterInfo>(3);

			// The integer Random.Range excludes its maximum, so the multiplier is placed at index
			// 0 or 1 only.
			int multiplierPosition = UnityEngine.Random.Range(0, 2);
			// The first spin share is drawn from 3 up to freespinsAwarded - 4 and then capped at
			// 13. Example: with 20 spins a draw of 15 becomes 13, and the other spin entry gets 7.
			// With 10 spins the draw is 3 to 6, for example 4 and 6.
			int spinsPosition = UnityEngine.Random.Range(3, freespinsAwarded-3);
			spinsPosition = spinsPosition > 13 ? 13 : spinsPosition;
			// Marks that the first spin entry has taken the drawn share; the next spin entry takes
			// the remainder.
			bool spin1 = false;

			for (int i = 0; i < 3; i++)
			{
				ScatterInfo scatterInfo;
				if (i == multiplierPosition)
				{
					scatterInfo.AwardAmount = multiplier;
					scatterInfo.AwardType = ScatterAwardType.Multipler;
				}
				else
				{
					scatterInfo.AwardType = ScatterAwardType.Spins;
					if (!spin1)
                    {
                        scatterInfo.AwardAmount = spinsPosition;
                        spin1 = true;
                    }
					else
                    {
                        scatterInfo.AwardAmount = freespinsAwarded - spinsPosition;
                    }
				}
				scatterInfos.Add(scatterInfo);
			}
			return scatterInfos;
		}

		public void ScattersCompleted()
		{
			// Stops advancing timers before announcing completion.
			ticker.SecondsTicked -= OnTickerUpdated;
			Completed?.Invoke();
		}

		/// <summary>
		/// Shows the tiles that ShowScattersFromPosition hid; it needs that call to have stored the
		/// list first.
		/// </summary>
		public void SetScattersVisible()
		{
			foreach (var scatterTile in scatterTiles)
			{
				scatterTile.Visible(true);
			}
		}

		public void Dispose()
		{
			Completed = null;
			MoveScatterFromPosition = null;
			RevealScatter = null;
		}
	}
}
