/*
 * Holds the fall state of one tumbling tile and is advanced by calling Move once per frame. It
 * waits out DelayToMove, lowers the view toward FinalPosition, snaps there, then plays a
 * stop-curve bounce until IsFinished. Reset rearms the flags for another fall.
 */
using System;
using Raltero.Slots.Reels.Tumbling;
using Raltero.Slots.Tiles;
using UnityEngine;

namespace Raltero.Slots.Reels.Tumbling
{
	public class TumblingTile
	{
		/// <summary>
		/// Starts with an empty handler, so Invoke never hits null.
		/// </summary>
		public event Action<TumblingTile> OnSymbolStopped = s => { };

		private float _timeToEvaluateStopCurve;
		private float _timeOfStop;

		public float DelayToMove { get; set; }

		public int FinalPosition { get; set; }

		public bool IsFinished { get; set; }

		public bool IsStopped { get; set; }

		public ITileView TileView { get; private set; }

		public bool NeedToMove { get; set; }

		public TumblingTile(float delayToMove, int finalPosition, ITileView tileView)
		{
			DelayToMove = delayToMove;
			FinalPosition = finalPosition;
			TileView = tileView;
		}

		public void Move(float deltaSeconds, TumblingReelAnimConfig currentReelAnimationConfigForReel)
		{
			if(!NeedToMove)
			{
				return;
			}

			// The delay counts down by frame time before any movement starts.
			if(DelayToMove > 0)
			{
				DelayToMove -= deltaSeconds;
				return;
			}

			DelayToMove = 0;

			if(TileView.Position > FinalPosition)
			{
				// The step for each frame comes from evaluating fallCurve at this frame's delta,
				// not at the elapsed time, scaled by fallSpeedMultiplier.
				TileView.Position -= currentReelAnimationConfigForReel.fallCurve.Evaluate(deltaSeconds) * currentReelAnimationConfigForReel.fallSpeedMultiplier;
			}
			else
			{
				// The snap and the stop time are recorded once. OnSymbolStopped fires on each call
				// that finds the tile at or below its target.
				if(!IsStopped)
				{
					TileView.Position = FinalPosition;
					_timeOfStop = Time.time;
				}

				IsStopped = true;
				OnSymbolStopped.Invoke(this);
			}

			if(IsStopped && !IsFinished)
			{
				// Bounce time is the time since the stop divided by stopDurationSeconds. The curve
				// value, scaled by StopBounciness, is added to FinalPosition, and reaching 1 ends
				// the bounce.
				_timeToEvaluateStopCurve = (Time.time - _timeOfStop) / (currentReelAnimationConfigForReel.stopDurationSeconds);
				TileView.Position = FinalPosition + currentReelAnimationConfigForReel.stopCurve.Evaluate(_timeToEvaluateStopCurve) * currentReelAnimationConfigForReel.StopBounciness;

				if (_timeToEvaluateStopCurve >= 1f)
				{
					IsFinished = true;
				}
			}
		}

		/// <summary>
		/// Leaves DelayToMove and FinalPosition unchanged; callers set those.
		/// </summary>
		public void Reset()
		{
			NeedToMove = false;
			IsStopped = false;
			IsFinished = false;
		}
	}
}
