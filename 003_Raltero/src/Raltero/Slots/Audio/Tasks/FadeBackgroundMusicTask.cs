/*
 * Fades the background music volume from its current value to a target over a set number of
 * seconds, shaped by an animation curve. Execute builds a tween, sends its value updates to
 * Music.volume and drives its Update from the ticker. The completion handler removes all three
 * subscriptions before signalling the sequence.
 */
using UnityEngine;
using Between.Unity;
using Raltero.Slots.Animation;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.Audio.Tasks
{
	[SPKTask("FadeBackgroundMusic")]
	[SPKParameter("Seconds", typeof(float), Index = 0)]
	[SPKParameter("Target Volume", typeof(float), Index = 1)]
	[SPKParameter("Fade curve", typeof(AnimationCurve), Index = 2)]
	public class FadeBackgroundMusicTask : AbstractTask
	{
		private readonly float _seconds = 0.5f;
		private readonly float _targetVolume;
		private readonly AnimationCurve _fadeCurve = new AnimationCurve();
		private readonly IAudioSources audioSources;
		private readonly ITicker ticker;
		private FloatTween activeTween;

		public FadeBackgroundMusicTask(float seconds, float targetVolume, AnimationCurve fadeCurve, IAudioSources audioSources, ITicker ticker)
		{
			_seconds = seconds;
			_targetVolume = targetVolume;
			_fadeCurve = fadeCurve;
			this.audioSources = audioSources;
			this.ticker = ticker;
		}

		public override void Execute()
		{
			// Each task instance runs one fade at a time: calling Execute again while the tween is
			// still active throws.
			if (activeTween != null)
			{
				throw new System.Exception("FadeBackgroundMusicTask executed before previous execution complete");
			}

			// The start volume is read when Execute runs, not at construction, so the fade
			// continues from wherever earlier changes left the volume.
			activeTween = new FloatTween(audioSources.Music.volume, _targetVolume, _seconds, _fadeCurve.Evaluate);
			activeTween.ValueUpdated += OnValueUpdated;
			activeTween.Completed += OnTweenCompleted;
			ticker.SecondsTicked += activeTween.Update;
		}

		private void OnTweenCompleted(float delta)
		{
			// The handlers are removed before the field is cleared because the ticker
			// unsubscription needs the same tween instance; clearing the field then lets this task
			// run again.
			activeTween.ValueUpdated -= OnValueUpdated;
			activeTween.Completed -= OnTweenCompleted;
			ticker.SecondsTicked -= activeTween.Update;
			activeTween = null;
			Complete();
		}

		private void OnValueUpdated(float volume)
		{
			audioSources.Music.volume = volume;
		}
	}
}
